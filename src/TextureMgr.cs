/*
 * A lazily created single instance that caches textures loaded from Resources by name. GetTex
 * loads from the Texture folder and GetCharacterTex from the bare path, both into one table. The
 * grade helpers map an archery point score to one of five bands, and GetGradeTex loads the texture
 * named after the band.
 */
using UnityEngine;
using System.Collections;

public class TextureMgr
{
	private static TextureMgr singleton_ = null;

	private Hashtable texture_;

	private TextureMgr()
	{
		texture_ = new Hashtable();
	}

	public static TextureMgr GetInstance()
	{
		if (singleton_ == null)
			singleton_ = new TextureMgr();

		return singleton_;
	}

	public void Clear()
	{
		texture_.Clear();
	}

	public Texture GetTex(string texName)
	{
		Texture ret = texture_[texName] as Texture;

		// Unity's bool test is false both for a missing entry and for a destroyed object, so
		// either one falls through to a load.
		if (ret)
			return ret;

		ret = Resources.Load("Texture/"+texName) as Texture;

		// A failed load logs the name and returns null without caching, so the next call tries the
		// load again.
		if (ret == null)
		{
			Debug.Log("Texture Load Fail " + texName);
			return null;
		}
		// A reload replaces the destroyed entry. GetCharacterTex shares this cache with an
		// unprefixed path, so the same name can give either texture.
		texture_[texName] = ret;

		return ret;
	}

	public Texture GetCharacterTex(string texName)
	{
		Texture ret = texture_[texName] as Texture;

		if (ret)
			return ret;

		ret = Resources.Load(texName) as Texture;
		
		if (ret == null)
		{
			Debug.Log("Texture Load Fail " + texName);
			return null;
		}
		texture_[texName] = ret;
		
		return ret;
	}

	public string GetGradeName(int archeryPoint)
	{
		string name = string.Empty;

		// Bands are below 1100, 1100 to 1299, 1300 to 1599, 1600 to 1999, and 2000 up; for
		// example, 1300 is Master.
		if (archeryPoint < 1100)
		{
			name = "Beginner";
		}
		else if(archeryPoint < 1300)
		{
			name = "Expert";
		}
		else if(archeryPoint < 1600)
		{
			name = "Master";
		}
		else if(archeryPoint < 2000)
		{
			name = "Conquerror";
		}
		else
		{
			name = "Legend";
		}

		return name;
	}

	public int GetGradeNum(int archeryPoint)
	{
		int grade = 0;
		
		// Returns 0 to 4 on the same bands as GetGradeName.
		if (archeryPoint < 1100)
		{
			grade = 0;
		}
		else if(archeryPoint < 1300)
		{
			grade = 1;
		}
		else if(archeryPoint < 1600)
		{
			grade = 2;
		}
		else if(archeryPoint < 2000)
		{
			grade = 3;
		}
		else
		{
			grade = 4;
		}
		
		return grade;
	}

	public Texture GetGradeTex(int archeryPoint)
	{
		return GetTex(GetGradeName(archeryPoint));
	}
}
