using UnityEngine;

public class GameSettings {
	
	public enum GameMode {
		Normal_Red,
		Normal_Green,
		Normal_Yellow,
		Normal_Blue,
		Kids,
		Timed,
		SURVIVAL,
		NO_DAMAGE,
		Chalenge
	}
	
	/// <summary>
	/// The mode of the next match; it keeps its value across scene loads.
	/// </summary>
	public static GameMode mode = GameMode.Normal_Red;
}
