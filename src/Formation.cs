using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A formation group: its child pieces are the slots that Spawner fills with pooled pieces, and the
/// group's force pushes them.
/// </summary>
public class Formation : MonoBehaviour {
	
	public Transform[] chickens;
	public Transform[] eggs;
	public Transform[] bombs;
	public Transform[] coins;
	public Vector2 force;
	public float angularVelocity;
	public int totalPecas;
	
	void Awake () {
		List<Transform> lChickens = new List<Transform>();
		List<Transform> lEggs = new List<Transform>();
		List<Transform> lBombs = new List<Transform>();
		List<Transform> lCoins = new List<Transform>();
		
		// The slots are read once, by kind: bombs by tag, the others by layer.
		foreach (Rigidbody piece in GetComponentsInChildren<Rigidbody>()) {
			if (piece.tag == "Bomb") {
				lBombs.Add(piece.transform);
			} else if (piece.gameObject.layer == 10) {
				lChickens.Add(piece.transform);
			} else if (piece.gameObject.layer == 11) {
				lEggs.Add(piece.transform);
			} else if (piece.gameObject.layer == 9) {
				lCoins.Add(piece.transform);
			}
		}
		
		chickens = lChickens.ToArray();
		eggs = lEggs.ToArray();
		bombs = lBombs.ToArray();
		coins = lCoins.ToArray();
		totalPecas = chickens.Length + eggs.Length + bombs.Length + coins.Length;
	}
}
