/*
 * Runs one stage scene as a state machine over EM_STAGESTATE. Each Update first calls StateInit,
 * which tears down the previous state (tmp_state) and sets up the new one, and then hands the
 * frame to that state's touch handler. Init loads the sprite sheets, touch rects, text objects and
 * player, then moves to help; closing both help panels leads to level or begin, begin leads to
 * play, and pause, the pausecd countdown and result follow from touches, app suspension and
 * GameOver. Other objects reach the manager through the static self and feed kills and gold into
 * tmpData via Set_Kill and Set_Gold. Numbered buttonTouch areas and sprite indexes in mgrinfo_ui
 * are tied together by hand throughout.
 */
using UnityEngine;

public class ManagerStage : MonoBehaviour {

	/// <summary>
	/// Assigned at the end of Awake, so other objects must not read it before this object's Awake
	/// has run.
	/// </summary>
	static public ManagerStage self;
	//Grid
	public GameObject MainCamera;
	public GameObject CameraEffect;
	/// <summary>
	/// Awake sets its bounds for each device type, and init setup points it at the player.
	/// </summary>
	FollowTransform followtransform;
	Camera now_camera;
	public CameraShock camerashock;
	
	//Info
	public StageTmpData tmpData = new StageTmpData();
	//Sprite
	UnityScript.Lang.Array[] info_tex = new UnityScript.Lang.Array[4];
	/// <summary>
	/// Parallel to info_tex: slot 0 is gameplay UI, 1 is help, 2 is result and 3 is reward, all
	/// filled by Init_UI; Get_Icon reads entries of info_tex[0] later.
	/// </summary>
	UnityScript.Lang.Array[] info_plist = new UnityScript.Lang.Array[4];
	Material[]	ui_mat = new Material[4];

	//Device
	public DeviceDifferenceStage DDiff = new DeviceDifferenceStage();
	/// <summary>
	/// State that has been asked for; any code may set it, and StateInit applies it on the next
	/// Update.
	/// </summary>
	public EM_STAGESTATE state = EM_STAGESTATE.init;
	/// <summary>
	/// State whose setup last ran; it starts at max so the first StateInit always sees a change and
	/// runs init setup.
	/// </summary>
	EM_STAGESTATE tmp_state = EM_STAGESTATE.max;

	//Result
	GameResult result = new GameResult();

	//Pause-cd
		int pausecd;
		/// <summary>
		/// Built lazily on the first entry to pausecd and reused on later countdowns.
		/// </summary>
		GUIMoveLine guiMove_pausecd;
		GUITextAI textai_pausecd;
		/// <summary>
		/// Timed with realtimeSinceStartup because Time.timeScale is still 0 during the countdown.
		/// </summary>
		MYTIME mytime_pausecd = new MYTIME();
		/// <summary>
		/// Ambient colour saved on entering pause and restored when pausecd is left.
		/// </summary>
		Color tmp_ambientLight;

	//CheckCD
		MYTIME mytime_checkcd = new MYTIME();
	//ItemCD
		public MYTIME	mytime_itemcd = new MYTIME();
	//Touch
	public ButtonTouch	buttonTouch = new ButtonTouch();
	//Sprite
	public GUIMgrInfo mgrinfo_ui = new GUIMgrInfo();
	public GUIMgrInfo mgrinfo_help = new GUIMgrInfo();
	public GUIMgrInfo mgrinfo_result = new GUIMgrInfo();
	public System.Collections.Generic.List<GUIMgrInfo> mgrinfo_reward = new System.Collections.Generic.List<GUIMgrInfo>();
	//SoundHeap
	public int		soundheap_gold;
	/// <summary>
	/// Running totals since the last heap sound; each resets to 0 once it reaches its DEFAULTDATA
	/// threshold.
	/// </summary>
	public int		soundheap_kill;

	//GameInfo
	public float battlestart;
	/// <summary>
	/// Time.time at each entry to play; pause and result add Time.time minus this to the saved game
	/// time.
	/// </summary>
	public float gametime;
	/// <summary>
	/// Set in init setup from the chosen mission and sent to NPCDropManager when the level state
	/// starts.
	/// </summary>
	public int		map;
	[HideInInspector]
	public int		level;

	//RareBoxPanel
	public GameObject RareBoxPanel;
	/// <summary>
	/// While any of these three windows is active, OnApplicationPause does not force a pause.
	/// </summary>
	public GameObject HeroChipWindow;
	public GameObject SuperHeroChipWindow;

	//Ad
	bool bAd;
	MYTIME mytime_admob_cd = new MYTIME();

	//Press
	bool pressItem;
	bool pressRun;
	bool pressPause;

#region override function
	/// <summary>
	/// Loads four sheets in a fixed order: tex data, plist, a new material with its texture, then a
	/// sprite list on its layer. The gameplay and reward textures come from the common folder,
	/// while help and result come from the localized Global.LocalPath folder. The reward list is
	/// appended to mgrinfo_reward, so each call adds one more entry.
	/// </summary>
	public virtual	 void		Init_UI(){
		for(int i = 0; i < 4;i++){
			info_tex[i] = new UnityScript.Lang.Array();
			info_plist[i] = new UnityScript.Lang.Array();
		}

		ImageLoad.self.Read_tex("gameplay",info_tex[0]);
		ImageLoad.self.Read_plist("gameplay",info_plist[0]);
		ui_mat[0] = ImageLoad.self.Create_Material();
		ui_mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","gameplay");
		mgrinfo_ui = ImageLoad.self.Create_SpriteList("ui_stage",info_tex[0],info_plist[0],GUIManager.Layers.ui,ui_mat[0]);
		// Sprites visible from the start; 41, 42 and 59 are hidden when play is left and shown
		// again when a pause countdown ends.
		mgrinfo_ui.list_sprite[12].SetVisible(true);
		mgrinfo_ui.list_sprite[11].SetVisible(true);
		mgrinfo_ui.list_sprite[41].SetVisible(true);
		mgrinfo_ui.list_sprite[42].SetVisible(true);
		mgrinfo_ui.list_sprite[59].SetVisible(true);
		ImageLoad.self.Read_tex("gameinfo",info_tex[1]);
		ImageLoad.self.Read_plist("gameinfo",info_plist[1]);
		ui_mat[1] = ImageLoad.self.Create_Material();
		ui_mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"gameinfo");
		mgrinfo_help = ImageLoad.self.Create_SpriteList("ui_help",info_tex[1],info_plist[1],GUIManager.Layers.help,ui_mat[1]);
		ImageLoad.self.Read_tex("result",info_tex[2]);
		ImageLoad.self.Read_plist("result",info_plist[2]);
		ui_mat[2] = ImageLoad.self.Create_Material();
		ui_mat[2].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"result");
		mgrinfo_result = ImageLoad.self.Create_SpriteList("ui_result",info_tex[2],info_plist[2],GUIManager.Layers.result,ui_mat[2]);

		ImageLoad.self.Read_tex("reward",info_tex[3]);
		// The tex data is read under "reward", but the plist, texture and sprite list use the
		// "iconreward00"/"ui_reward00" names.
		ImageLoad.self.Read_plist("iconreward"+"00",info_plist[3]);
		ui_mat[3] = ImageLoad.self.Create_Material();
		ui_mat[3].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","iconreward"+"00");
		GUIMgrInfo temp = ImageLoad.self.Create_SpriteList("ui_reward"+"00",info_tex[3],info_plist[3],GUIManager.Layers.help,ui_mat[3]);
		mgrinfo_reward.Add(temp);		
	}	

	/// <summary>
	/// Reads 16 rects from file, converts their coordinates and hands them to buttonTouch. Every
	/// area is switched on, then 0, 1, 4 and 6 are switched off. Area 4 (pause) comes back on in
	/// play setup, and 1 and 6 in pause setup.
	/// </summary>
	public virtual	 void		Init_Touch(){
		//Load Touch Area
		Rect[] touchrect_info = new Rect[16];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath+"TexFile/gameplay",touchrect_info);
		iPhoneConver.CGM2RectArray(touchrect_info);

		//Touch Manager
		buttonTouch.touchRect = MyTouchRect.ConverRect(touchrect_info);
		buttonTouch.SwitchAll(true);
		buttonTouch.Switch(4,false);
		buttonTouch.Switch(0,false);
		buttonTouch.Switch(6,false);//button stage pause
		buttonTouch.Switch(1,false);
	}

	/// <summary>
	/// Creates text objects 0 to 29 and places each through DDiff. Only text 0 gets a GUITextAI,
	/// which animates the pause countdown; texts 1 and 2 show kills and gold.
	/// </summary>
	public virtual void	Init_Text(){
		DDiff.Init();
		for(int i = 0; i < 30; i++){
			GUITextObj text_obj = ManagerText.self.CreateTextObj(ImageLoad.self.GUIObj,(int)GUIManager.Layers.text,i);
			DDiff.Set_TextInfo(i,text_obj);//Set Position

			if(i == 0){
				textai_pausecd = (GUITextAI)text_obj.gameObject.AddComponent(typeof(GUITextAI));
				textai_pausecd.Init();
			}
		}
	}

	/// <summary>
	/// With a seed above 0, a tree prefab named after equip_item[0].id is placed at a fixed
	/// position, initialised with the level saved for that seed, and registered with
	/// ManagerItemPop.
	/// </summary>
	public virtual	 void		Init_Pop(){
		ManagerItemPop.self.Set_StagePop();
		int seed = tmpData.Get_Seed();
		if(seed > 0){
			GameObject tree = RoleCreate.Model("Prefab/tree/","tree_"+tmpData.equip_item[0].id,null);
			tree.transform.position = new Vector3(-6.229825f,0,2.200344f);
			CL_WEAPONLV tree_lv = SAVEDATA.data.GetSeedLv(seed);
			((TreeAI)tree.GetComponent(typeof(TreeAI))).Init(tree_lv.id,tree_lv.lv);
			ManagerItemPop.self.Set_Tree(seed,tree);


			ManagerGoogleAnalytics.Send_Analytics_UseTime(EM_ANALYTICSACTION.item,tmpData.equip_item[0].id);
		}
	}

	public virtual	 void		Init_Map(){
		// If no prefab exists at that Resources path, Load returns null and the Instantiate call
		// throws.
		GameObject map_prefab = (GameObject)Resources.Load(MyDevice.DevicePath+"Map/Map_"+MISSIONINFO.choose_mission.id_map,typeof(GameObject));
		Instantiate(map_prefab,Vector3.zero,Quaternion.identity);
	}

	public virtual	 void		Init_Ad_Offer(){
		bAd = false;
		PlayerAI.self.ShowUI(true);

	}

	/// <summary>
	/// A non-negative CheckLimit result turns a limit on. Begin setup calls this just before
	/// ItemButton_Open, so the zeroed slot-2 count leaves the item button off and grey; no_run
	/// blocks running and switches run button 3 off.
	/// </summary>
	public virtual	 void		Set_StageLimit(){
		

		if(ManagerEnemyWave.self.CheckLimit(EM_STAGELIMIT.no_item) >= 0){
			tmpData.equip_item[2].count = 0;
		}
		if(ManagerEnemyWave.self.CheckLimit(EM_STAGELIMIT.no_run) >= 0){
			PlayerAI.self.bLimitRun = true;
			RunButton_Close();
		}
	}

#endregion


#region prefab function
	/// <summary>
	/// Reads the data tables, builds the map, then sets camera follow bounds and the effect's x
	/// scale for each device; device types not listed keep their scene values.
	/// </summary>
	public virtual void		Awake() {
		WEAPONSKILLINFO.Read();
		BULLETINFO.Read();
		EMITTERINFO.Read();
		BULLETSKILLINFO.Read();
		EFFECTINFO.Read();
		AIINFO.Read();
		CALLINFO.Read();
		LITTLECALLINFO.Read();
		C_REWARDINFO.Read();
		
		Init_Map();

		// The hierarchy is activated first because GetComponentInChildren skips inactive children
		// by default.
		MainCamera.SetActiveRecursively(true);
		followtransform = (FollowTransform)MainCamera.GetComponent(typeof(FollowTransform));
		now_camera = (Camera)MainCamera.GetComponentInChildren(typeof(Camera));
		Global.TheCamera = now_camera;
		Vector3 effect_scale = CameraEffect.transform.localScale;
		switch(MyDevice.Type){
		case DEVICETYPE.iPhone:
		case DEVICETYPE.Android320x480:
		case DEVICETYPE.iPhone4:
			followtransform.Vertical = new Vector2(15.4f,-19.7f);
			followtransform.Horizontal = new Vector2(15.3f,-15.3f);
			effect_scale.x = 1;
			CameraEffect.transform.localScale = effect_scale;
			break;
		case DEVICETYPE.iPhone5:
			followtransform.Vertical = new Vector2(15.4f,-19.7f);
			followtransform.Horizontal = new Vector2(13.5f,-13.5f);
			effect_scale.x = 1.2f;
			CameraEffect.transform.localScale = effect_scale;
			break;
		case DEVICETYPE.iPad:
			followtransform.Vertical = new Vector2(15.4f,-19.7f);
			followtransform.Horizontal = new Vector2(16.4f,-16.4f);
			effect_scale.x = 0.88f;
			CameraEffect.transform.localScale = effect_scale;
			break;
		case DEVICETYPE.Android480x800:
			followtransform.Vertical = new Vector2(15.4f, -19.7f);
			followtransform.Horizontal = new Vector2(14.2f, -14.2f);
			effect_scale.x = 1.2f;
			CameraEffect.transform.localScale = effect_scale;
			break;
		}

		self = this;
		
	}
		
	/// <summary>
	/// Starts the 0.5 s check timer and looped stage music.
	/// </summary>
	public virtual void		Start () {
		mytime_checkcd.Set_Block(0.5f);
		mytime_checkcd.Start();
		SoundPlay.Self.Set_MusicLoop(true);
		SoundPlay.Self.PlayMusic();
	}
	

	public virtual void		Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			print("ZAKKKKKSTATE:"+state);
			state = EM_STAGESTATE.begin;
			print("ZAKKKKKSTATE:"+state);
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
            mgrinfo_ui.list_sprite[59].SetSize(1f,1f);
			if( ChinaMobileTool.self.Show(ChinaMobileTool.tableCommodity["doubleGold"] as string, "doubleGold", OnCMBillingDoubleGold)){
				state = EM_STAGESTATE.pause;
			}
		}
		// StateInit runs before the dispatch, so a state set during the previous frame gets its
		// setup before its handler. Init and begin last one frame each: init moves to help and
		// begin moves to play.
		StateInit();

		switch(state){
		case EM_STAGESTATE.init:
				state = EM_STAGESTATE.help;
				break;
		case EM_STAGESTATE.begin:
				state = EM_STAGESTATE.play;
				break;
		case EM_STAGESTATE.play:
				TouchProcess_Play();
				break;
		case EM_STAGESTATE.pause:
				TouchProcess_Pause();
				break;
		case EM_STAGESTATE.pausecd:
				// The countdown timer is started only after the last digit's move ends, with a 1 s
				// block, so play resumes one real second later.
				if(mytime_pausecd.CheckEnd(false,Time.realtimeSinceStartup) == MyTimeState.End){
					state = EM_STAGESTATE.play;
				}
				break;
		case EM_STAGESTATE.result:
				result.Update();
				TouchProcess_Result();
				break;
		case EM_STAGESTATE.help:
				TouchProcess_Help();
				break;
		}

	}

#endregion

#region public function
	public		 virtual void		GoBegin(){
		state = EM_STAGESTATE.begin;
	}


	/// <summary>
	/// Handles one transition per call: teardown for tmp_state, then setup for state, then it
	/// records state. Setting state twice within a frame skips the setup of the middle state.
	/// </summary>
	public		 virtual void		StateInit(){
		if(state != tmp_state){
			//release
			switch(tmp_state){
				case EM_STAGESTATE.init:
					break;
				case EM_STAGESTATE.level:
					Resources.UnloadUnusedAssets();
					break;
				case EM_STAGESTATE.begin:
					break;
				case EM_STAGESTATE.play:
					// Leaving play hides the pause button (10) and sprites 41, 42, 58 and 59.
					mgrinfo_ui.list_sprite[10].SetVisible(false);
					mgrinfo_ui.list_sprite[41].SetVisible(false);
					mgrinfo_ui.list_sprite[42].SetVisible(false);
					mgrinfo_ui.list_sprite[58].SetVisible(false);
					mgrinfo_ui.list_sprite[59].SetVisible(false);
					break;
				case EM_STAGESTATE.pause:
					// Pause teardown leaves Time.timeScale at 0, so the game stays frozen through
					// the pausecd countdown.
					mgrinfo_ui.list_sprite[33].SetVisible(false);
					mgrinfo_ui.list_sprite[31].SetVisible(false);
					mgrinfo_ui.list_sprite[32].SetVisible(false);
					mgrinfo_ui.list_sprite[57].SetVisible(false);
					buttonTouch.Switch(1,false);
					break;
				case EM_STAGESTATE.pausecd:
					// Unfreezes the game, restores the saved ambient light and resumes the player.
					// Sprite 59 reappears only while goldRate is not 2, that is while double gold
					// has not been bought.
					Time.timeScale = 1;
					RenderSettings.ambientLight = tmp_ambientLight;
					if(PlayerAI.self) PlayerAI.self.StageContinue();
					mgrinfo_ui.list_sprite[41].SetVisible(true);
					mgrinfo_ui.list_sprite[42].SetVisible(true);
					mgrinfo_ui.list_sprite[59].SetVisible(tmpData.goldRate != 2);
					break;
				case EM_STAGESTATE.help:
					mgrinfo_help.Hide();
					// With autofire saved as 1, the player's auto mode is turned on as the help
					// screen closes.
					if(SAVEDATA.data.autofire == 1) PlayerAI.self.Set_Auto();
					break;
			}

			//init
			switch(state){
				case EM_STAGESTATE.init:
					// tmpData.Init comes first because Init_Pop and the analytics calls read
					// equip_item. Set_Kill(0) does nothing outside play, while Set_Gold(0) writes
					// "0" to text 2 when there is no PigAI.
					tmpData.Init();
					Init_UI();
					Init_Touch();
					Init_Text();
					Init_Pop();
					PlayerAI player = RoleCreate.Player(SAVEDATA.data.select_role);
					followtransform.targetTransform = player.transform;
					Init_Ad_Offer();
					Set_Kill(0);
					Set_Gold(0);
					
					ManagerGoogleAnalytics.Send_Analytics_UseTime(EM_ANALYTICSACTION.summon,tmpData.equip_item[1].id);
					ManagerGoogleAnalytics.Send_Analytics_UseTime(EM_ANALYTICSACTION.character,SAVEDATA.data.select_role);

					map = RANKINFO.GetIdx(MISSIONINFO.choose_mission.id_mission);

					break;
				case EM_STAGESTATE.begin:
					// Clears touches left over from the help screen, starts waves, pops and the
					// tree, applies stage limits before deciding the item button's state, and
					// stamps battlestart.
					buttonTouch.ReleaseMultiTouch();
					ManagerEnemyWave.self.enabled = true;
					ManagerItemPop.self.StartPop();
					TreeAI.Collect(0);
					Set_StageLimit();
					ItemButton_Open();
					battlestart = Time.time;
					break;
				case EM_STAGESTATE.level:
					ManagerLevel.self.OpenLevel();
					// Sends map by SendMessage to the NPCDropManager component on the "ZScript"
					// object, which must exist in the scene.
					GameObject.Find("ZScript").GetComponent("NPCDropManager").
					SendMessage("SetStage",map);
					break;
				case EM_STAGESTATE.play:
					// Each play segment restarts the timer and shows and enables the pause button.
					gametime = Time.time;
					mgrinfo_ui.list_sprite[10].SetVisible(true);
					buttonTouch.Switch(4,true);
					break;
				case EM_STAGESTATE.pause:
					// Saves kill and gold and works out item use, then freezes time, saves the
					// ambient light before dimming it to grey, and shows the pause menu (31–33)
					// with areas 6 and 1. When double gold has not been bought, sprite 57 is
					// hidden and area 7 is off. The play time since gametime is added to the saved
					// totals.
					MMEgamePlugin.bd_pause();
					tmpData.Save_Kill_Gold();
					tmpData.ComputeUse();
					Time.timeScale = 0;
					tmp_ambientLight = RenderSettings.ambientLight;
					RenderSettings.ambientLight = Color.gray;
					mgrinfo_ui.list_sprite[33].SetVisible(true);
					mgrinfo_ui.list_sprite[31].SetVisible(true);
					mgrinfo_ui.list_sprite[32].SetVisible(true);
					buttonTouch.Switch(6,true);
					if(tmpData.goldRate != 2) {
						
                        mgrinfo_ui.list_sprite[57].SetVisible(false);
						buttonTouch.Switch(7,false);
					}
					buttonTouch.Switch(1,true);

					if(PlayerAI.self) PlayerAI.self.StagePause();

					GAMETIMEINFO.SetGameTime((int)(Time.time-gametime));
					GameSaveLoad.SaveTotalGameTime();
					GameSaveLoad.SaveDailyGameTime();
					break;
				case EM_STAGESTATE.pausecd:
					// Counts 3, 2, 1: text 0 slides from the right edge to the screen centre at
					// mid-height, and onTextMoveEnd_pausecd steps the digit each time the slide
					// ends.
					pausecd = 3;
					ManagerText.self.SetText(0,""+pausecd);					
					if(guiMove_pausecd == null){
						guiMove_pausecd = new GUIMoveLine();
						Vector2 move_srt = new Vector2(Screen.width,iPhoneConver.ScreenY_To_Gm2TextY(Screen.height/2));
						Vector2 move_end = new Vector2(Screen.width/2,move_srt.y);
						guiMove_pausecd.Init(2,move_srt,move_end);
						guiMove_pausecd.Set_EndCall(onTextMoveEnd_pausecd);
					}
					guiMove_pausecd.Set_Enabled(true);
					textai_pausecd.Set_Move(guiMove_pausecd);
					break;
				case EM_STAGESTATE.result:
					// Switches to music track 2 without looping, closes tmpData, starts the result
					// screen and saves role use and play time.
					SoundPlay.Self.MusicSmoothEnd();
					SoundPlay.Self.Set_MusicLoop(false);
					SoundPlay.Self.PlayMusic(2);
					SoundPlay.Self.Set_MusicVol(SoundManager.vol_music);
					tmpData.End();
					result.Init(1);
					SAVEDATA.UseRole();
					GameSaveLoad.SaveOwnRole();
					GAMETIMEINFO.SetGameTime((int)(Time.time-gametime));
					GameSaveLoad.SaveTotalGameTime();
					GameSaveLoad.SaveDailyGameTime();
					break;
				case EM_STAGESTATE.help:
					// Shows help panels 0 and 1, sprites 4 and 5, and the autofire indicator: 2 +
					// autofire picks sprite 2 for 0 or sprite 3 for 1.
					mgrinfo_help.list_sprite[1].SetVisible(true);
					mgrinfo_help.list_sprite[0].SetVisible(true);
					mgrinfo_help.list_sprite[4].SetVisible(true);
					mgrinfo_help.list_sprite[5].SetVisible(true);
					mgrinfo_help.list_sprite[2+SAVEDATA.data.autofire].SetVisible(true);
					break;
			}
			tmp_state = state;
		}
	}

	public		 virtual void		TouchProcess_Play(){
		//iPhone
		TouchProcess_Play_Device();
		
	}

	/// <summary>
	/// MultiCheck refreshes the touches, which are walked by index until Get_MultiTouch returns
	/// null. Touches with buse false are skipped, and i is bumped before the continue so the walk
	/// advances. On down, a button enlarges to 1.2 or acts at once. On sameup (released on the same
	/// button) it acts and shrinks back, and on anotherup (released elsewhere) it only shrinks
	/// back. Clearing buse after an up means each touch is handled once.
	/// </summary>
	public		 virtual void		TouchProcess_Play_Device(){
		
		//Up
		
			buttonTouch.MultiCheck();
			MultiTouchInfo touchinfo = null;
			int i = 0;
		
			touchinfo = buttonTouch.Get_MultiTouch(i);
			while(touchinfo != null){
				i++;
				if(!touchinfo.buse) {
					touchinfo = buttonTouch.Get_MultiTouch(i);
					continue;
				}
				
				if(touchinfo.state == TOUCHSTATE.down){
					switch(touchinfo.idx_down){
						default:
							break;
						case 2:
							if(PlayerAI.self){
								// With count 1 the count becomes 0 and UseItem(0) runs. With count
								// 0 it drops to -1, is clamped back to 0 and no item is used.
								// Either way the button is switched off.
								tmpData.equip_item[2].count --;
								if(tmpData.equip_item[2].count < 0) tmpData.equip_item[2].count = 0;
								else PlayerAI.self.UseItem(tmpData.equip_item[2].count);
								ItemButton_Close();
							}
							break;
						case 3:
							if(PlayerAI.self)		PlayerAI.self.Run();
							break;
						case 4:
							mgrinfo_ui.list_sprite[10].SetSize(1.2f,1.2f);
							break;
						case 13:
							mgrinfo_ui.list_sprite[58].SetSize(1.2f,1.2f);
							break;
						case 14:
							mgrinfo_ui.list_sprite[59].SetSize(1.2f,1.2f);
							break;
					}
				}else if(touchinfo.state == TOUCHSTATE.sameup){
					switch(touchinfo.idx_up){
						default:
							break;
						case 2:		
							break;
						case 3:		
							break;
						case 4:
							// Pauses only while time is not already frozen.
							if(Time.timeScale == 1){
								mgrinfo_ui.list_sprite[10].SetSize(1f,1f);
								state = EM_STAGESTATE.pause;
							}
									break;
						case 13:
							mgrinfo_ui.list_sprite[58].SetSize(1f,1f);
							// Pauses only when the purchase popup reports that it opened.
							if(ChinaMobileTool.self.Show(ChinaMobileTool.tableCommodity["gold5000"] as string, "gold5000", OnCMBillingGold)){
								state = EM_STAGESTATE.pause;
							}
							break;
						case 14:
							// Closes an open RareBoxPanel and unfreezes time, so the double gold
							// offer can then pause the game.
							if(RareBoxPanel.active){
								RareBoxPanel.SetActive(false);
								Time.timeScale = 1;
							}
							
							
							mgrinfo_ui.list_sprite[59].SetSize(1f,1f);
							ChinaMobileTool.self.Show(ChinaMobileTool.tableCommodity["doubleGold"] as string, "doubleGold", OnCMBillingDoubleGold, OnCMBillingDoubleGoldFail);
							if(Time.timeScale == 1) {
								state = EM_STAGESTATE.pause;
							}
							break;
					}
					touchinfo.buse = false;
				}else if(touchinfo.state == TOUCHSTATE.anotherup){
					switch(touchinfo.idx_down){
						default:
							break;
						case 2:			
							break;
						case 3:			
							break;
						case 4:
							mgrinfo_ui.list_sprite[10].SetSize(1f,1f);
							break;
						case 13:
							mgrinfo_ui.list_sprite[58].SetSize(1f,1f);
							break;
						case 14:
							mgrinfo_ui.list_sprite[59].SetSize(1f,1f);
							break;
					}	
					touchinfo.buse = false;
				}
				//Next
				touchinfo = buttonTouch.Get_MultiTouch(i);
			}
			// The back button pauses exactly like the pause button.
			if(buttonTouch.Check_ButtonBack()){
				if(Time.timeScale == 1){
					mgrinfo_ui.list_sprite[10].SetSize(1f,1f);
					state = EM_STAGESTATE.pause;
				}
			}
			
	}

	
	/// <summary>
	/// On release, area 6 reloads the stage, 5 goes to the lobby and 1 resumes through the
	/// countdown. Time.timeScale is reset to 1 before any scene load because the value carries over
	/// into the next scene.
	/// </summary>
	public		 virtual void		TouchProcess_Pause(){
		
		//Up
			
			buttonTouch.MultiCheck();
			MultiTouchInfo touchinfo = null;
			int i = 0;
			
			touchinfo = buttonTouch.Get_MultiTouch(i);
			while(touchinfo != null){
				i++;
				if(!touchinfo.buse)		{
					touchinfo = buttonTouch.Get_MultiTouch(i);
					continue;
				}
				
				if(touchinfo.state == TOUCHSTATE.down){
					switch(touchinfo.idx_down){
						default:
							break;
						case 6:		
							mgrinfo_ui.list_sprite[32].SetSize(1.2f,1.2f);
							SoundPlay.Self.PlaySound("button");
							break;
						case 5:		
							mgrinfo_ui.list_sprite[31].SetSize(1.2f,1.2f);
							SoundPlay.Self.PlaySound("button");
							break;
						case 1:		
							mgrinfo_ui.list_sprite[33].SetSize(1.2f,1.2f);
							SoundPlay.Self.PlaySound("button");
							break;
						case 7:
							break;
					}
				}else if(touchinfo.state == TOUCHSTATE.sameup){
					switch(touchinfo.idx_up){
						default:
							break;
						case 6:		
							mgrinfo_ui.list_sprite[32].SetSize(1,1);
							Time.timeScale = 1;
							tmpData.End();
							Application.LoadLevel("Scene_Stage");
							break;
						case 5:		
							mgrinfo_ui.list_sprite[31].SetSize(1,1);
							Time.timeScale = 1;
							tmpData.End();
							Application.LoadLevel("Scene_Lobby");
							break;
						case 1:
							mgrinfo_ui.list_sprite[33].SetSize(1,1);
							state = EM_STAGESTATE.pausecd;
							break;
						case 7:
							break;
					}
					touchinfo.buse = false;
				}else if(touchinfo.state == TOUCHSTATE.anotherup){
					switch(touchinfo.idx_down){
						default:
							break;
						case 6:		
							mgrinfo_ui.list_sprite[32].SetSize(1,1);
							break;
						case 5:		
							mgrinfo_ui.list_sprite[31].SetSize(1,1);
							break;
						case 1:		
							mgrinfo_ui.list_sprite[33].SetSize(1,1);
							break;
						case 7:
							break;
					}	
					touchinfo.buse = false;
				}
				//Next
				touchinfo = buttonTouch.Get_MultiTouch(i);
			}

			// Back closes the billing UI, unfreezes time and returns to the lobby.
			if(buttonTouch.Check_ButtonBack()){
				ChinaMobileTool.self.Close();
				Time.timeScale = 1;
				mgrinfo_ui.list_sprite[31].SetSize(1,1);
				Application.LoadLevel("Scene_Lobby");
			}

	}

	/// <summary>
	/// Area 8 goes to the lobby on release, while area 15 goes to the lobby already on press. Area
	/// 9 retries the stage only when HasRole is non-zero for the selected role; otherwise it shows
	/// tip 30 in a popup.
	/// </summary>
	public		 virtual void		TouchProcess_Result(){
		
		//Up
			buttonTouch.MultiCheck();
			MultiTouchInfo touchinfo = null;
			int i = 0;
			
			touchinfo = buttonTouch.Get_MultiTouch(i);
			while(touchinfo != null){
				i++;
				if(!touchinfo.buse)		{
					touchinfo = buttonTouch.Get_MultiTouch(i);
					continue;
				}
				
				if(touchinfo.state == TOUCHSTATE.down){
					switch(touchinfo.idx_down){
						default:
							break;
						case 8:
							mgrinfo_ui.list_sprite[35].SetSize(1.2f,1.2f);
							SoundPlay.Self.PlaySound("button");
							break;
						case 9:
							mgrinfo_ui.list_sprite[36].SetSize(1.2f,1.2f);
							SoundPlay.Self.PlaySound("button");
							break;
						case 15:
							Application.LoadLevel("Scene_Lobby");
							break;
					}
				}else if(touchinfo.state == TOUCHSTATE.sameup){
					switch(touchinfo.idx_up){
						default:
							break;
						case 8:
							mgrinfo_ui.list_sprite[35].SetSize(1,1);
							Application.LoadLevel("Scene_Lobby");
							break;
						case 9:
							mgrinfo_ui.list_sprite[36].SetSize(1,1);
							if(SAVEDATA.data.HasRole(SAVEDATA.data.select_role) == 0){
                                MyPopPanel.CreatePanel(string.Empty,MyTips.GetTip(30),new string[]{"OK"},null);
							}else Application.LoadLevel("Scene_Stage");
							break;
					}
					touchinfo.buse = false;
				}else if(touchinfo.state == TOUCHSTATE.anotherup){
					switch(touchinfo.idx_down){
						default:
							break;
						case 8:
							mgrinfo_ui.list_sprite[35].SetSize(1,1);
							break;
						case 9:
							mgrinfo_ui.list_sprite[36].SetSize(1,1);
							break;
					}	
					touchinfo.buse = false;
				}
				//Next
				touchinfo = buttonTouch.Get_MultiTouch(i);
			}
			
	}
		

	public		 virtual void		TouchProcess_Help(){
		
		//iPhone
		TouchProcess_Help_Device();
		
	}

	/// <summary>
	/// Buttons act on press. 11 and 12 each close one help panel, and 10 flips autofire between 0
	/// and 1, swapping indicator sprite 2 and 3. Up events only clear buse.
	/// </summary>
	public		 virtual void		TouchProcess_Help_Device(){
		
		//Up
			buttonTouch.MultiCheck();
			MultiTouchInfo touchinfo = null;
			int i = 0;
			
			touchinfo = buttonTouch.Get_MultiTouch(i);
			while(touchinfo != null){
				i++;
				if(!touchinfo.buse)	{
					touchinfo = buttonTouch.Get_MultiTouch(i);
					continue;
				}
				
				if(touchinfo.state == TOUCHSTATE.down){
					switch(touchinfo.idx_down){
						default:
							break;
						case 11:
							CloseHelp(true);
							SoundPlay.Self.PlaySound("button");
							break;
						case 12:
							CloseHelp(false);
							SoundPlay.Self.PlaySound("button");
							break;
						case 10:
							mgrinfo_help.list_sprite[2+SAVEDATA.data.autofire].SetVisible(false);
							if(SAVEDATA.data.autofire == 0) SAVEDATA.data.autofire =1 ;
							else SAVEDATA.data.autofire = 0;
							mgrinfo_help.list_sprite[2+SAVEDATA.data.autofire].SetVisible(true);
							SoundPlay.Self.PlaySound("button");
							break;
					}
				}else if(touchinfo.state == TOUCHSTATE.sameup){
					touchinfo.buse = false;
				}else if(touchinfo.state == TOUCHSTATE.anotherup){
					touchinfo.buse = false;
				}
				
				//Next
				touchinfo = buttonTouch.Get_MultiTouch(i);
			}
		
	}

	public virtual void CameraShock(){
		// Default shake values forwarded to camerashock.
		CameraShock(1,2,44,20);
	}
	public virtual void CameraShock(float amplitude,float timeconst,float valueorg,int shocktimepersec){
		camerashock.CameraShockEnable(amplitude,timeconst,valueorg,shocktimepersec);
	}

	//Object
	public virtual void		Set_Kill(int kill){
		if(state == EM_STAGESTATE.play){
			tmpData.kill += kill;
			if(PigAI.self)	PigAI.self.Set_Kill(kill);
			TreeAI.Collect(kill);
			soundheap_kill += kill;
			if(PlayerAI.self) {
				if(soundheap_kill >= DEFAULTDATA.info.soundheap_kill) {
					PlayerAI.self.HeapSound(2,100);
					soundheap_kill = 0;
				}
				ManagerText.self.SetText(1,""+tmpData.kill);
			}
		}
	}

	public virtual void		Set_Gold(int gold){
		// goldRate is applied first, so 5 gold at rate 2 becomes 10. When a PigAI exists all of it
		// goes to the pig, and tmpData and text 2 are left unchanged.
		gold *= tmpData.goldRate;
		if(PigAI.self)	PigAI.self.Set_Gold(gold);
		else{
			tmpData.gold += gold;
			ManagerText.self.SetText(2,""+tmpData.gold);
			soundheap_gold += gold;
			if(PlayerAI.self && soundheap_gold >= DEFAULTDATA.info.soundheap_gold) {
				PlayerAI.self.HeapSound(2,100);
				soundheap_gold = 0;
			}
		}
	}

	public		 virtual void		Set_GoldBonus(int count,int price){
		// gold_bonus is a percentage under integer division: count 3 at 150 gives 450/100 = 4, and
		// at price 10 that is Set_Gold(40), which becomes 80 after double gold.
		count = count *  ManagerEnemyWave.self.waveinfo_now.gold_bonus / 100;
		Set_Gold(count*price);
		if(PlayerAI.self)	PlayerAI.self.baseAI.CreateEffect(0,"008",false);
	}

	/// <summary>
	/// When the cooldown has ended the icon is hidden. While it runs, the icon's width (type 0) or
	/// height (any other type) is scaled by the cooldown's time fraction, but only when the delay
	/// timer ends or force is set. The timer state is returned so callers can react.
	/// </summary>
	public		 virtual MyTimeState		CheckCD(GM2GUITouchAI gui,MYTIME mytime_cd,MYTIME mytime_check_delay,int type,bool force){
		MyTimeState temp = mytime_cd.CheckEnd(false);
		if(temp == MyTimeState.End) {
			gui.SetVisible(false);
		}else if(temp == MyTimeState.Run) {
			
			if(mytime_check_delay.CheckEnd(true) == MyTimeState.End || force){
				if (type ==  0)	Utility.ResetGM2SpriteWidth(gui,gui.GetOrgRect(),mytime_cd.Get_TimeScale(Time.time));
				else			Utility.ResetGM2SpriteHeight(gui,gui.GetOrgRect(),mytime_cd.Get_TimeScale(Time.time));
			}
		}
		
		
		return temp;
	}
	
	public virtual void RunButton_Open(){
		// Sprite 9's tint and area 3 together show and control whether running is available.
		mgrinfo_ui.list_sprite[9].SetColor(Color.white);
		buttonTouch.Switch(3,true);
	}
	
	public virtual void RunButton_Close(){
		mgrinfo_ui.list_sprite[9].SetColor(Color.gray);
		buttonTouch.Switch(3,false);
	}

	public		 virtual bool		CheckItemCount(){
		return tmpData.equip_item[2].count > 0;
	}

	/// <summary>
	/// ItemButton_Close only switches area 2 off; the grey tint on sprite 8 is set only here.
	/// </summary>
	public		 virtual void		ItemButton_Open(){
		if(CheckItemCount()) { 
			buttonTouch.Switch(2,true);
			mgrinfo_ui.list_sprite[8].SetColor(Color.white);
		}
		else{
			ItemButton_Close();
			mgrinfo_ui.list_sprite[8].SetColor(Color.gray);
		}
	}

	public		 virtual void		ItemButton_Close(){
		buttonTouch.Switch(2,false);
	}
	
	/// <summary>
	/// Each call creates a new dynamic sprite from a fixed entry (26–30) of the gameplay sheet; max
	/// and any other value return null.
	/// </summary>
	public		 virtual GM2GUITouchAI		Get_Icon(EM_STAGEICONTYPE type){
		GM2GUITouchAI sprite = null;
		switch(type){
		case EM_STAGEICONTYPE.enemy:
			sprite = ImageLoad.self.Create_SpriteDyn(mgrinfo_ui.guimgr,(TEXFILESTRUCT)info_tex[0][27],info_plist[0]);
			break;
		case EM_STAGEICONTYPE.item:
			sprite = ImageLoad.self.Create_SpriteDyn(mgrinfo_ui.guimgr,(TEXFILESTRUCT)info_tex[0][30],info_plist[0]);
			break;
		case EM_STAGEICONTYPE.weapon:
			sprite = ImageLoad.self.Create_SpriteDyn(mgrinfo_ui.guimgr,(TEXFILESTRUCT)info_tex[0][29],info_plist[0]);
			break;
		case EM_STAGEICONTYPE.gold:
			sprite = ImageLoad.self.Create_SpriteDyn(mgrinfo_ui.guimgr,(TEXFILESTRUCT)info_tex[0][26],info_plist[0]);
			break;
		case EM_STAGEICONTYPE.stone:
			sprite = ImageLoad.self.Create_SpriteDyn(mgrinfo_ui.guimgr,(TEXFILESTRUCT)info_tex[0][28],info_plist[0]);
			break;
		}
		return sprite;
	}

	/// <summary>
	/// The result setup runs on the next Update, while enemies, waves, pops, the joystick and the
	/// pig are stopped at once.
	/// </summary>
	public virtual void GameOver(){
		state = EM_STAGESTATE.result;
		
		EnemyAI.Turn_off_AllAI();
		ManagerEnemyWave.self.GameOver();
		ManagerItemPop.self.GameOver();
		PlayerAI.self.DisableJoystick();
		PigAI.GameOver();

	}

	public virtual void OnDestroy() {
		ManagerObjPool.Release();
		EnemyAI.Release();
	}

#endregion

#region BaseFunction

		//Pausecd
		public void		onTextMoveEnd_pausecd(Vector2 pos,int key){
			pausecd--;
			guiMove_pausecd.Reset();
			if(pausecd == 0){
				
				textai_pausecd.Set_Move(null);
				mytime_pausecd.Set_Block(1);
				mytime_pausecd.Start(Time.realtimeSinceStartup);
				ManagerText.self.SetEnable(0,false);
				
			}else{
				guiMove_pausecd.Set_Enabled(true);
				ManagerText.self.SetText(0,""+pausecd);
			}
		}

		//help boss
		bool close_helpL = false;
		bool close_helpR = false;
		/// <summary>
		/// Each flag lets its panel close only once, and the flags are set only by field
		/// initialisers. Once both are closed the autofire choice is saved, mission type 0 goes to
		/// level and any other type goes to begin. help00 + autofire picks help00 or help01.
		/// </summary>
		public void CloseHelp(bool bLeft){
			if(bLeft){
				if(close_helpL == false){
					mgrinfo_help.list_sprite[0].SetVisible(false);
					buttonTouch.Switch(11,false);
					close_helpL = true;
				}
			}else{
				if(close_helpR == false){
					mgrinfo_help.list_sprite[1].SetVisible(false);
					buttonTouch.Switch(12,false);
					close_helpR = true;
				}
			}

			if(close_helpR && close_helpL){
				mgrinfo_help.list_sprite[2+SAVEDATA.data.autofire].SetVisible(false);
                GameSaveLoad.SaveAuto();
				if(MISSIONINFO.choose_mission.type == 0) state = EM_STAGESTATE.level;
				else state = EM_STAGESTATE.begin;
				ManagerGoogleAnalytics.Send_Analytics_UseTime((EM_ANALYTICSACTION)((int)EM_ANALYTICSACTION.help00+SAVEDATA.data.autofire),1);
			}
		}

		public void 		OnApplicationPause(bool pause){
			// On suspension during play with no reward window open, kill and gold are saved and
			// the game pauses. On return, the 480x800 Android type has its 800x480 fullscreen
			// resolution set again.
			if(pause){
				switch(state){
                case EM_STAGESTATE.play:
						if(!RareBoxPanel.activeInHierarchy && !HeroChipWindow.activeInHierarchy && !SuperHeroChipWindow.activeInHierarchy)
                        {
						tmpData.Save_Kill_Gold();
						mgrinfo_ui.list_sprite[10].SetSize(1f,1f);
						state = EM_STAGESTATE.pause;}
						break;
				}
			}else{
				if(MyDevice.Type == DEVICETYPE.Android480x800) Screen.SetResolution(800,480,true);
			}
		}
				
/*
 * ChinaMobileBilling
 */
		
		public void OnCMBillingDoubleGold(string flag)
		{		
			// Adds 4 to the SpentRMB total kept in PlayerPrefs. goldRate 2 doubles the stored gold
			// here and all later Set_Gold amounts; the offer's button and sprites stay off because
			// the pause and pausecd code check goldRate != 2.
			PlayerPrefs.SetInt("SpentRMB",PlayerPrefs.GetInt("SpentRMB")+4);
			tmpData.goldRate = 2;
			tmpData.gold *= 2;
			tmpData.Save_Kill_Gold();
			ManagerText.self.SetText(2,""+tmpData.gold);
			
			buttonTouch.Switch(7,false);
			buttonTouch.Switch(14,false);
			mgrinfo_ui.list_sprite[57].SetVisible(false);
			
		}
		/// <summary>
		/// Pauses if time is running and switches off pause area 4, which play setup switches back
		/// on after the countdown.
		/// </summary>
		public void OnCMBillingDoubleGoldFail() {
			if(Time.timeScale == 1) {
				mgrinfo_ui.list_sprite[10].SetSize(1f,1f);
				state = EM_STAGESTATE.pause;
			}
			
			buttonTouch.Switch(4,false);
		}
		/// <summary>
		/// Credits 5000 gold, adds 118 to the FantasyCoins and 29 to the SpentRMB PlayerPrefs
		/// totals, and notifies "UI Root" and "LuckySpin" by SendMessage; both objects must exist
		/// in the scene.
		/// </summary>
		public void OnCMBillingGold(string flag) {
			Debug.Log("Stage - OnCMBillingGold success : "+flag);
			SAVEDATA.data.Show_me_Iapgold(5000);			
			int newValue = PlayerPrefs.GetInt("FantasyCoins")+118;
			PlayerPrefs.SetInt("FantasyCoins", newValue);
			PlayerPrefs.SetInt("SpentRMB",PlayerPrefs.GetInt("SpentRMB")+29);
			GameSaveLoad.SaveGold();
			GameObject.Find("UI Root").SendMessage("SetFantastCoins");
			GameObject.Find("LuckySpin").SendMessage("OpFreeGoPopUp");
			
		}
#endregion

}
/// <summary>
/// max is never a real state; it seeds tmp_state so the first StateInit runs.
/// </summary>
public enum EM_STAGESTATE{
	init,		// 0
	level,      // 1
	begin,		// 2
	play,		// 3
	pause,		// 4
	pausecd,	// 5 
	result,		// 6
	help,		// 7
	max
}
/// <summary>
/// Get_Icon maps enemy, item, weapon, gold and stone to fixed sprite entries; max yields null.
/// </summary>
public enum EM_STAGEICONTYPE{
	enemy,
	item,
	weapon,
	gold,
	stone,
	max
}

/// <summary>
/// help00 and help01 must stay adjacent, because CloseHelp adds autofire (0 or 1) to help00.
/// </summary>
public enum EM_ANALYTICSACTION{
	mission,
	summon,
	character,
	item,
	type,
	step,
	gift,
	gold,
	help00,
	help01,
	levelskip,
	max
}
