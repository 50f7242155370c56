/*
 * Plays keyframed poses of named child objects frame by frame, with per-frame instructions that
 * fire events, jump to labels, play sounds, or stop or destroy the object. A subclass's getFile
 * fills frames, where frames[f] lists one FrameInTransform per affected child, along with
 * instructions (one slot per frame) and labels. startup runs once, from Awake or by hand; it
 * resolves the children and their tk2d sprites and binds each instruction to a delegate. Each
 * Update, or each FixedUpdate when isFixed is set, applies the current frame, runs its instruction
 * and advances, wrapping to 0 after lastFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public abstract class Timeline : MonoBehaviour
{
    #region Fields

    protected FrameInTransform[][] frames;
    protected Dictionary<string, int> labels;
    protected Instruction[] instructions;
    [SerializeField]
    private int _currentFrame;
    [NonSerialized]
    public int lastFrame;
    private Caller _caller;
    /// <summary>
    /// update checks stopped, and enabled is toggled together with it.
    /// </summary>
    private bool stopped;
    private bool inited;
    /// <summary>
    /// Set once a Caller exists; StopAuto fires "timelineStop" only after that.
    /// </summary>
    private bool hasCaller;

    public bool isFixed;

    #endregion


    /// <summary>
    /// Created on first access, so listeners can subscribe before any event instruction exists.
    /// </summary>
    public Caller caller
    {
        get
        {
            if (_caller == null)
            {
                _caller = new Caller();
                hasCaller = true;
            }
            return _caller;
        }
    }

    void Awake()
    {
        startup();
    }

    protected virtual void getFile()
    {
    }

    public void startup()
    {
        // Runs only once; later calls, including the one from Awake, return early.
        if (inited)
            return;

        getFile();
        _currentFrame = 0;
        inited = true;
        getSprites();

        // Slots may be null for frames that have no instruction.
        foreach (Instruction instr in instructions)
        {
            if (instr != null)
            {
                createInstruction(instr);
            }
        }

        // lastFrame is the last valid index, so a timeline of 30 frames has lastFrame 29.
        lastFrame = frames.Length - 1;
    }

    private void getSprites()
    {
        // Caches one Lookup per child name, so each child and its components are searched once per
        // call however many frames mention it.
        var spriteFinder = new Dictionary<string, Lookup>();

        Transform trans = transform;

        foreach (var frame in frames)
        {
            foreach (var subf in frame)
            {
                Lookup lookup = null;
                if (spriteFinder.ContainsKey(subf.name))
                {
                    lookup = spriteFinder[subf.name];
                }
                else
                {
                    lookup = new Lookup();
                    spriteFinder.Add(subf.name, lookup);
                    // FindChild searches by name under this transform; if nothing is found, trans
                    // stays null and a warning is logged.
                    lookup.transform = trans.FindChild(subf.name);
                }

                if (lookup.transform == null)
                    Debug.LogWarning(subf.name + " not found");

                subf.trans = lookup.transform;

                if (subf.scaleAffected || subf.colorAffected)
                {
                    if (!lookup.lookedSprite)
                    {
                        lookup.spriteS = subf.trans.GetComponent<tk2dSlicedSprite>();
                        lookup.sprite = subf.trans.GetComponent<tk2dBaseSprite>();
                        lookup.spriteT = subf.trans.GetComponent<tk2dTextMesh>();

                        lookup.lookedSprite = true;
                    }


                    subf.sprite = lookup.sprite;
                    subf.spriteT = lookup.spriteT;
                    subf.spriteS = lookup.spriteS;

                    // A color channel on a child with no sprite or text mesh of its own falls back
                    // to all of the child's descendant sprites and text meshes.
                    if (subf.colorAffected && subf.sprite == null && subf.spriteT == null)
                    {
                        if (!lookup.lookedSprites)
                        {
                            lookup.sprites = subf.trans.GetComponentsInChildren<tk2dBaseSprite>();
                            // Descendants whose scale z is 2 are left out of tinting.
                            lookup.sprites = lookup.sprites.Where(a => a.scale.z != 2).ToArray();
							
							lookup.spriteTs = subf.trans.GetComponentsInChildren<tk2dTextMesh>();
							lookup.spriteTs = lookup.spriteTs.Where(a => a.scale.z != 2).ToArray();

                            lookup.lookedSprites = true;
                        }

                        subf.sprites = lookup.sprites;
						subf.spriteTs = lookup.spriteTs;
                    }
                }

                if (subf.posAffected)
                {
                    // z is taken from the child's current local position, so frames never change
                    // depth; scale z is handled the same way.
                    subf.pos.z = subf.trans.localPosition.z;
                }

                if (subf.scaleAffected)
                {
                    subf.scale.z = subf.trans.localScale.z;
                }
            }
        }
    }

    private void onHide(bool instant)
    {
        // A non-instant hide plays from the "hide" label and shows that label's pose at once.
        if (!instant)
            PlayAndShow("hide");
    }

    private void onShow(bool instant)
    {
        if (!instant)
            PlayAndShow("show");
        else
            Stop("shown");
    }

    private void getChilds(FrameInTransform fit)
    {
    }

    private void createInstruction(Instruction instr)
    {
        if (instr.instType == "event")
        {
            // Event arguments are matched without regard to case.
            string lowarg = instr.arg.ToLower();

            if (lowarg == "destroy")
            {
                // Destroy hands the object back to its pool when it has a Pooled component.
                if (GetComponent<Pooled>())
                    instr.simpleAction = GetComponent<Pooled>().pool;
                else
                    instr.simpleAction = destroyMe;
            }
            else if (lowarg == "stop")
            {
                instr.simpleAction = StopAuto;
            }
            else
            {
                // Any other event name is broadcast through caller, which is created here so that
                // it exists before the event fires.
                instr.action = callSomething;
                if (_caller == null)
                    _caller = new Caller();
                hasCaller = true;
            }
        }
        else if (instr.instType == "loop")
        {
            // Binds to Play(string), so a loop jumps to the label named in arg. Because checkFrame
            // runs after the instruction, a jump to a label on frame 5 shows frame 6 next.
            instr.action = Play;
        }
        else if (instr.instType == "sound")
        {
            instr.action = playSound;
        }
    }

    public void StopAuto()
    {
        Stop();
        if (hasCaller)
            caller.Call("timelineStop");
    }

    private void playSound(string obj)
    {
        AudioController.Play(obj);
    }

    public void setInstruction(int frame, Action act)
    {
        var ins = new Instruction(null, null);

        // If there are no instructions yet, the array is sized lastFrame + 1; an instruction
        // already at that frame is replaced.
        if (instructions == null)
            instructions = new Instruction[lastFrame + 1];

        instructions[frame] = ins;
        ins.simpleAction = act;
    }

    public void setInstruction(int frame, Action<string> act, string arg)
    {
        var ins = new Instruction(null, null);

        if (instructions == null)
            instructions = new Instruction[lastFrame + 1];

        instructions[frame] = ins;
        ins.action = act;
        ins.arg = arg;
    }

    private void callSomething(string str)
    {
        caller.Call(str);
    }

    private void destroyMe()
    {
        Destroy(gameObject);
    }

    private void update()
    {
        if (stopped)
            return;

        // The order matters: the pose is applied first, then the instruction, which may move the
        // playhead or stop, and then the playhead advances.
        readFrame(frames[_currentFrame]);

        if (instructions[_currentFrame] != null)
        {
            readInstructions(instructions[_currentFrame]);
        }

        checkFrame();
    }

    private void Update()
    {
        if(!isFixed)
            update();
    }

    void FixedUpdate() 
    {
        if(isFixed)
            update();
    }

    private void readInstructions(Instruction instr)
    {
        // An action that takes the argument wins over simpleAction.
        if (instr.action != null)
            instr.action(instr.arg);
        else
            instr.simpleAction();
    }

    private void checkFrame()
    {
        // With lastFrame 29, frame 29 is followed by frame 0.
        if (++_currentFrame > lastFrame)
            _currentFrame = 0;
    }

    private void readFrame(FrameInTransform[] frame)
    {
        for (int i = 0; i < frame.Length; i++)
        {
            FrameInTransform fit = frame[i];

            if (fit.posAffected)
                fit.trans.localPosition = fit.pos;

            if (fit.scaleAffected)
            {
                if (fit.sprite != null)
                {
                    // Sliced sprites take the scale as their dimensions; other sprites, text
                    // meshes and plain transforms each get their own scale field.
                    if (fit.spriteS != null)
					{
						fit.spriteS.dimensions = fit.scale;
					}
					else
					{
						fit.sprite.scale = fit.scale;
					}

                }
                else if(fit.spriteT != null)
                {
                    fit.spriteT.scale = fit.scale;
                    // Text meshes need Commit to rebuild with the new values.
                    fit.spriteT.Commit();
                }
                else 
                {
                    fit.trans.localScale = fit.scale;
                }
            }

            if (fit.rotationAffected)
                fit.trans.localRotation = fit.rotation;

            if (fit.colorAffected)
            {
                if (fit.sprite != null)
                {
                    fit.sprite.color = fit.color;
                }
                else if (fit.spriteT != null)
                {
                    fit.spriteT.color = fit.color;
                    fit.spriteT.Commit();
                }
                else
                {

                    // Falls back to the descendant lists that getSprites gathered.
                    if (fit.sprites != null)
                    {
                        for (int j = fit.sprites.Length; j-- > 0; )
                        {
                            fit.sprites[j].color = fit.color;
                        }
                        
                    }

                    if (fit.spriteTs != null)
                    {
                        for (int j = fit.spriteTs.Length; j-- > 0; )
                        {
                            fit.spriteTs[j].color = fit.color;
                            fit.spriteTs[j].Commit();
                        }
                    }
                }
            }
        }
    }

    #region Public methods

    public void Play()
    {
        enabled = true;
        stopped = false;
    }

    public void Play(int val)
    {
        currentFrame = val;
        enabled = true;
        stopped = false;
    }

    public void Play(string val)
    {
        currentLabel = val;
        enabled = true;
        stopped = false;
    }

    public void PlayAndShow(int val)
    {
        // Applies the pose right away instead of waiting for the next update, which applies it
        // again before advancing.
        currentFrame = val;
        enabled = true;
        readFrame(frames[_currentFrame]);
        stopped = false;

    }

    public void PlayAndShow(string val)
    {
        currentLabel = val;
        enabled = true;
        readFrame(frames[_currentFrame]);
        stopped = false;
    }

    public void Stop()
    {
        enabled = false;
        stopped = true;
    }

    public void Stop(int val)
    {
        // Poses the given frame once and halts there.
        currentFrame = val;
        enabled = false;
        readFrame(frames[_currentFrame]);
        stopped = true;

    }

    public void Stop(string val)
    {
        currentLabel = val;
        enabled = false;
        readFrame(frames[_currentFrame]);
        stopped = true;

    }

    public bool hasLabel(string label)
    {
        // Returns false when no labels have ever been set.
        if (labels == null)
            return false;
        return labels.ContainsKey(label);
    }

    public void setLabel(string label, int frame)
    {
        if (labels == null)
            labels = new Dictionary<string, int>();

        if (labels.ContainsKey(label))
        {
            labels[label] = frame;
            return;
        }

        labels.Add(label, frame);
    }

    public int currentFrame
    {
        get
        {
            return _currentFrame;
        }
        set
        {
            // Clamps into 0..lastFrame: with lastFrame 29, 50 becomes 29 and -3 becomes 0.
            value = value < lastFrame ? value : lastFrame;
            value = value > 0 ? value : 0;
            _currentFrame = value;
        }
    }

    public int frameOfLabel(string label)
    {
        return labels[label];
    }

    public string currentLabel
    {
        get
        {
            return "not done yet";
        }
        set
        {
            // An unknown label throws KeyNotFoundException, and the label's frame is not clamped.
            _currentFrame = labels[value];
        }
    }

    #endregion

    /// <summary>
    /// Clears sprite and sprites on every frame entry; reconstructSpriteLinks runs getSprites again
    /// with a fresh cache to restore them.
    /// </summary>
    public void destroyAllSpriteLinks()
    {
        foreach (var frame in frames)
        {
            foreach (var fit in frame)
            {
                fit.sprite = null;
                fit.sprites = null;
            }
        }
    }

    public void reconstructSpriteLinks()
    {
        getSprites();
    }
}
