/*
 * Keeps one background music object across scenes. Awake reuses the object tagged BgMusic, or else
 * instantiates the prefab and marks it DontDestroyOnLoad.
 */
using UnityEngine;

public class LoadBgMusic : MonoBehaviour 
{
	GameObject BgMusic;
	// Use this for initialization
	void Awake () 
	{
	    // 加载背景音乐预制件
		string BgMusicPath = "UIRes/BgMusic";
		BgMusic = GameObject.FindGameObjectWithTag("BgMusic");
		if (BgMusic == null)
		{	
			GameObject Prefab = Resources.Load<GameObject>(BgMusicPath);
			BgMusic = Instantiate(Prefab) as GameObject;
			DontDestroyOnLoad(BgMusic);
		}
		//实例化的会自动添加clone后缀
		BgMusic.name = "BgMusic";
		BgMusic.transform.localPosition = new Vector3(0, 0, 5);
		// A zero scale hides any visuals while the object stays active.
		BgMusic.transform.localScale = new Vector3(0, 0, 0);
	}

	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{

	}
	
}
