/*
 * Keeps one player-progress record in a binary file under Unity's persistent data path.
 * GameStats.current is the record being edited, and savedGame is the list that is written and
 * read; Load leaves a freshly deserialized object in savedGame[0]. Each setter below points
 * current at savedGame[0], changes one field, then calls Save and Load, so the file and savedGame
 * stay in step. When the file is missing, Load first writes a default record and then reads it
 * back. Reading goes through a binder that accepts only the listed types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class SaveAndLoad
{
	/// <summary>
	/// Joined straight onto persistentDataPath; the leading slash supplies the path separator.
	/// </summary>
	private static string fileName = "/78cf3449b0358a93fb3cd2c64f0c7574.gd";
	/// <summary>
	/// Save replaces the contents with a single element, and every reader uses index 0, so Load
	/// must have run before any setter or IsPowerUnlocked.
	/// </summary>
	public static List<GameStats> savedGame = new List<GameStats> ();

	[System.Serializable]
	public class GameStats
	{
		
		public static GameStats current;

		/// <summary>
		/// The constructor loop runs to ScorePoints.Length and also indexes LevelStars, so
		/// LevelStars must be at least as long as ScorePoints.
		/// </summary>
		public int[] ScorePoints = new int[10];
		public int[] LevelStars = new int[10];
		public int CollectedCoins;
		public bool firstTime;
		public bool DoNotShowRateDialog;
		public bool DoneRating;
		public ulong LastFreeCoinsClick;
		public bool introducedPowerButtonBool;
		/// <summary>
		/// Indexed by powerSeq - 2, so power numbers 2 to 6 map to slots 0 to 4.
		/// </summary>
		public bool[] UnlockedPowers = new bool[5];
		public bool removeAds;
		

		public GameStats ()
		{
			for (int i = 0; i < ScorePoints.Length; i++) 
			{
				ScorePoints [i] = 0;
				LevelStars [i] = 0;
				CollectedCoins = 0;
				firstTime = true;
				DoNotShowRateDialog = false;
				DoneRating = false;
				LastFreeCoinsClick = 0;
				introducedPowerButtonBool = false;
				removeAds = false;
			}
			for (int i = 0; i < UnlockedPowers.Length; i++) {
				UnlockedPowers [i] = false;
			}
		}
	}

	sealed class SaveGameBinder : SerializationBinder
	{
		/// <summary>
		/// Rebuilds the assembly-qualified name and resolves it. Any type not listed throws, which
		/// aborts Deserialize and so Load.
		/// </summary>
		public override Type BindToType (string assemblyName, string typeName)
		{
			Type type = Type.GetType (typeName + ", " + assemblyName);
			if (type == typeof(List<GameStats>) || type == typeof(GameStats) || type == typeof(GameStats[])
			    || type == typeof(int[]) || type == typeof(bool[])) {
				return type;
			}
			throw new SerializationException ("Unexpected type in save file: " + typeName);
		}
	}
		

	public static void Save ()
	{
		savedGame.Clear ();
		savedGame.Add (GameStats.current);
		BinaryFormatter bf = new BinaryFormatter ();
		// File.Create overwrites an existing save. If current is null, a null entry is written.
		FileStream file = File.Create (Application.persistentDataPath + fileName);
		bf.Serialize (file, savedGame);
		file.Close ();	
	}

	public static void Load ()
	{
		if (File.Exists (Application.persistentDataPath + fileName)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SaveGameBinder ();
			FileStream file = File.Open (Application.persistentDataPath + fileName, FileMode.Open);
			// savedGame[0] is now a new object and no longer the one current points to, which is
			// why the setters re-point current before editing.
			savedGame = (List<GameStats>)bf.Deserialize (file);
			file.Close ();

		} else {
			// The recursive Load finds the file that Save just wrote, so it takes the other
			// branch.
			GameStats.current = new GameStats ();
			Save ();
			Load ();
		}
	}

	public static void firstTimePlay ()
	{
		// current becomes the loaded record itself, so the field change below lands on
		// savedGame[0] before Save.
		GameStats.current = savedGame [0];

		GameStats.current.firstTime = false;
			
		Save ();
		Load ();
	}

	public static void SetDoNotShowRate ()
	{
		GameStats.current = savedGame [0];

		GameStats.current.DoNotShowRateDialog = true;

		Save ();
		Load ();
	}

	public static void SetDoneRating ()
	{
		GameStats.current = savedGame [0];

		GameStats.current.DoneRating = true;

		Save ();
		Load ();
	}

	public static void SetLastTimeFreeCoinsButtonClick (System.UInt64 time)
	{
		GameStats.current = savedGame [0];

		GameStats.current.LastFreeCoinsClick = time;

		Save ();
		Load ();
	}

	public static void SetintroducedPowerButtonTrue ()
	{
		GameStats.current = savedGame [0];

		GameStats.current.introducedPowerButtonBool = true;

		Save ();
		Load ();
	}

	public static bool IsPowerUnlocked (int powerSeq)
	{
		// powerSeq 2 reads slot 0. Values below 2 or above 6 throw IndexOutOfRangeException.
		if (savedGame [0].UnlockedPowers [powerSeq - 2]) {
			return true;
		}
		return false;

	}

	public static void UnlockPower (int powerSeq)
	{
		
		// Skips the file write when the power is already unlocked.
		if (!IsPowerUnlocked (powerSeq)) {
			GameStats.current = savedGame [0];

			GameStats.current.UnlockedPowers [powerSeq - 2] = true;

			Save ();
			Load ();
		} 

	}

	public static void RemoveAdsFromGame ()
	{
		GameStats.current = savedGame [0];

		GameStats.current.removeAds = true;
	
		Save ();
		Load ();
	}
}
