/*
 * Holds game-wide static state: the chosen car, this run's score, cash, the best score and one
 * unlock flag per car. SaveInformation writes all of it except the chosen car and the score to
 * PlayerPrefs, storing each flag as 1 or 0, then flushes. LoadInformation reads the same keys
 * back.
 */
using UnityEngine;

public enum CARS {CAR1SALYUT, CAR2ATESH, CAR3AFINA, CAR4NEPTUNE, CAR5ROBIN, CAR6WOLFEYE, CAR7STEELFURY};

public static class GameInfo {

    public static CARS currentCar = CARS.CAR7STEELFURY;
    public static int score = 0;
    public static int cash = 200;
    public static int bestScore = 0;
	public static bool car1Unlocked = true;
	public static bool car2Unlocked = false;
	public static bool car3Unlocked = false;
	public static bool car4Unlocked = false;
	public static bool car5Unlocked = false;
	public static bool car6Unlocked = false;
	public static bool car7Unlocked = false;
	
	public static void SaveInformation(){
		PlayerPrefs.SetInt("bestscore", bestScore);
		PlayerPrefs.SetInt("cash", cash);
		PlayerPrefs.SetInt("car1", car1Unlocked?1:0);
		PlayerPrefs.SetInt("car2", car2Unlocked?1:0);
		PlayerPrefs.SetInt("car3", car3Unlocked?1:0);
		PlayerPrefs.SetInt("car4", car4Unlocked?1:0);
		PlayerPrefs.SetInt("car5", car5Unlocked?1:0);
		PlayerPrefs.SetInt("car6", car6Unlocked?1:0);
		PlayerPrefs.SetInt("car7", car7Unlocked?1:0);
		PlayerPrefs.Save();
	}
	
	public static void LoadInformation(){
		bestScore = PlayerPrefs.GetInt("bestscore");
		// With no saved key, cash keeps its current value (200 at first launch) and car1 keeps its
		// current flag. The other cars and bestscore fall to 0, so those cars stay locked.
		cash = PlayerPrefs.GetInt("cash", cash);
		car1Unlocked = (PlayerPrefs.GetInt("car1", car1Unlocked?1:0)==1)?true:false;
		car2Unlocked = (PlayerPrefs.GetInt("car2")==1)?true:false;
		car3Unlocked = (PlayerPrefs.GetInt("car3")==1)?true:false;
		car4Unlocked = (PlayerPrefs.GetInt("car4")==1)?true:false;
		car5Unlocked = (PlayerPrefs.GetInt("car5")==1)?true:false;
		car6Unlocked = (PlayerPrefs.GetInt("car6")==1)?true:false;
		car7Unlocked = (PlayerPrefs.GetInt("car7")==1)?true:false;
	}
}
