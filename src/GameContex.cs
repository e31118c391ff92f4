/*
 * Static fields hold run-wide values shared by every scene: score, coins, power-up flags, lives
 * (starting at 6) and level numbers (current 1, next 2).
 */
using UnityEngine;

public class GameContex
{
	public static int numScore = 0;
	public static int numCoin = 0;
	public static bool isSupperMario = false;
	public static bool isShooting = false;
	public static bool isShield = false;

	public static int numLifes = 6;
	public static int curLevel = 1;
	public static int nextLevel = 2;
	public static bool admodShowReadyScene = true;
}
