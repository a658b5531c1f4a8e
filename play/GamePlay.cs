// Part of the host: the GamePlay scene.
public static partial class Scenes {
	static void GamePlay() {
	}
}
