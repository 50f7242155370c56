/*
 * Shows only the statue for the saved selected character, then captures the camera, flashes the
 * screen and schedules a delayed step that reverses the flash, captures again and resets camera
 * effects.
 */
using UnityEngine;

public partial class timeline_CharSelectStatueChange : Timeline
{
    public CharacterSelectPromoStatue[] statues;

    public FullScreenFlash flash;

    public DialogCamera camera;

    public float cameraCaptureDelay = 0.35f;

    public timeline_CharSelectStatueChange()
    {
    }

    public override void StartTimeline()
    {
        for (int i = 0; i < statues.Length; i++)
        {
            statues[i].gameObject.SetActive(false);
        }
        // The saved character id indexes the array directly, so statue order must match character
        // ids.
        statues[GameManager.save_file.selected_character_id].gameObject.SetActive(true);
        camera.Capture();
        flash.setUp();
        flash.flash();
        camera.Enable();
        // The base timeline starts right after scheduling, without waiting for this delayed step.
        TimerAddTask(cameraCaptureDelay, delegate
        {
            flash.reverseFlash();
            camera.Capture();
            camera.effect.ResetEffects();
        });

        base.StartTimeline();
    }
}
