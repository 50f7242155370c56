/// <summary>
/// Holds one roster entry: a color, a player number (-1 for none), an AI flag and the spawned
/// character. SetPlayerInfo assigns a slot and sets that slot to -1 on any other entry in
/// PlayerManager.playerInfos, so each positive player number belongs to at most one entry.
/// </summary>
public class PlayerInfo {

	int _color;
	int _player;
	bool _isAI;
	public MainChar mChar;
	public bool isGhost;
    public bool isConfirmed;


    public PlayerInfo(int color, int player, bool isAI = false) {
        this.color = color;
		this.player = player;
        this.isAI = isAI;
    }

    public int color {
        get { return _color; }
        set { _color = value; }
    }

    public int player {
        get {
        	return _player;
        }
	    set {
	    	_player = value;
	    }
	}

    //pública true se é player controlado por AI
    public bool isAI {
        get { return _isAI; }
        set { _isAI = value; }
    }

	public void SetPlayerInfo(int player, bool isAI){
		this.player = player;
		this.isAI = isAI;
		// Zero or negative numbers skip the loop, so several entries can share -1.
		if(player > 0){
			for (int i = PlayerManager.playerInfos.Count; i-->0; ) {
				if(PlayerManager.playerInfos[i].player == player && PlayerManager.playerInfos[i] != this){
					PlayerManager.playerInfos[i].player = -1;
				}
			}
		}
	}

	public string ToString(){
		return "(player:" + player + " color:" + color + " isAI:" + isAI + ")";
	}

}
