using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using AssetBundles;
public class Begin : MonoBehaviour {

    GameObject firstSplash;
    // Use this for initialization
    void Start ()
    {
	AtlasRelative.Init();
	AppConfig.Init();
	if(AppConfig.instance)
	{
	    var aconfigVersion = AppConfig.instance.version;
	    var appStoreVersion = Application.version;

	    var s_config_version = aconfigVersion.Substring(aconfigVersion.LastIndexOf(".") + 1);
	    var s_store_version = appStoreVersion.Substring(appStoreVersion.LastIndexOf(".") + 1);
	    var config_version = int.Parse(s_config_version);
	    var store_version = int.Parse(s_store_version);
	    var realversion = aconfigVersion.Substring(0, aconfigVersion.LastIndexOf("."));
	    var showVersion = appStoreVersion.Substring(0, appStoreVersion.LastIndexOf("."));
		
	    if(realversion != showVersion || config_version < store_version)
		{
			LuaHelper.CheckDirectory(AssetBundlePathDefine.deCompressPath,true);
			LuaHelper.ReStart();
			return;
		}
	}
	var design_resolution = new Vector2(900,1600);

	var ratio = Mathf.Min(Screen.width/design_resolution.x,Screen.height/design_resolution.y);
	ratio = Mathf.Max(1, ratio);
	design_resolution.x = Screen.width/ratio;
	design_resolution.y = Screen.height/ratio;

	Debug.Log("SetResoulution:"+design_resolution);
#if !UNITY_EDITOR
	var cur_ratio = Screen.height*1f/Screen.width;
	if (cur_ratio > 2)
		NotchAdjust.isNotch = true;
#else
	if(Screen.height*1f/Screen.width > 2f)
	    NotchAdjust.isNotch = true;
#endif

	Loader.LoadAsset("first_splash",(o)=>
	{
		firstSplash = GameObject.Instantiate(o) as GameObject;
		firstSplash.name = "first_splash";
		firstSplash.gameObject.SetActive(true);
		StartCoroutine(Init());
	    },()=>
	    {
		StartCoroutine(Init());
	    });
    }

    IEnumerator Init()
    {
	yield return new WaitForEndOfFrame();
	yield return new WaitForEndOfFrame();
	MiniTapSDK.instance.FullScreenRequest();

	TText.getValueFunc = null;
	StartCoroutine(YieldShowFix());
	NativeExtension.instance.InitSDKS();
	SLuaEntry.instance.BeginLua();
    }

    IEnumerator YieldShowFix()
    {
	if(!firstSplash)
	    yield break;
	var fixBtn = firstSplash.GetComponent<ReferGameObjects>().Get("btn_fix") as TButton;
	fixBtn.gameObject.SetActive(false);
	yield return new WaitForSeconds(5);
	if(fixBtn)
	{
	    fixBtn.gameObject.SetActive(true);
	    fixBtn.onClick.AddListener(()=>
	    {
		    LuaHelper.CheckDirectory(AssetBundlePathDefine.downloadTmpPath,true);
		    LuaHelper.CheckDirectory(AssetBundlePathDefine.deCompressPath,true);
		    LuaHelper.CheckDirectory(Application.persistentDataPath + "/sql_master",true);
		    LuaHelper.ReStart();
	    });
	}
    }
}
