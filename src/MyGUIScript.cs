/*
 * Draws every screen of a crane-and-truck container game with Unity's immediate-mode GUI and moves
 * the player between crane and truck control. OnGUI dispatches on levelLogic.State, and the
 * buttons on each screen write a new State back, so this component and LevelLogic share one state
 * machine. Start creates styles, atlases and UIGraphic objects in that order, then
 * ResizingAdjustments fits fonts and sizes to the screen. FirstStep clears the old level and runs
 * FStep to spawn the new one. CarActive swaps cameras and control groups, and LateUpdate polls the
 * handbrake, crane distance and finish bonus while driving.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MyGUIScript : MonoBehaviour {
	
	[HideInInspector]
	public GameObject TruckCar ;
	public GameObject TruckPrefab;
	/// <summary>
	/// Reference point for DistanceCheck: the crane-return button is shown only while the truck is
	/// within 25 units of it.
	/// </summary>
	public Transform cranepozisyon;
	/// <summary>
	/// Last truck-to-crane distance measured by DistanceCheck.
	/// </summary>
	float distance;
	public Transform containerspawn;
	/// <summary>
	/// Overlay texture that CarActive toggles with car mode, but only while the car camera
	/// controller's hangikamera is 1.
	/// </summary>
	public GUITexture solayna;
	/// <summary>
	/// Camera that is on in crane mode. FStep and CarActive keep it and mainCamera's Camera in
	/// opposite states.
	/// </summary>
	public Camera vincCamera;
	public GameObject mainCamera;

	/// <summary>
	/// Found by the MapCamera tag in Start and kept disabled until CarActive(true). FStep points
	/// its target at the spawned truck. CarActive uses it without a null check, so the tagged
	/// object must exist.
	/// </summary>
	[HideInInspector]
	public CarCameras mapCamera;
	
	/// <summary>
	/// CarActive always sets the crane group and the car group opposite to each other. FStep shows
	/// the crane group and hides the car group.
	/// </summary>
	public GameObject CraneButtonGroup;
	public GameObject CarButtonGroup;
	/// <summary>
	/// gaz, fren, handbrake and direksiyon are looked up by tag in Start. HandBrakeCheck reads the
	/// first three without null checks, so they must exist whenever car mode is on.
	/// </summary>
	[HideInInspector]
	public GameObject gaz;
	[HideInInspector]
	public GameObject fren;
	[HideInInspector]
	public GameObject handbrake;
	[HideInInspector]
	public GameObject direksiyon;
	/// <summary>
	/// Button that tries to switch from crane to truck. MyDrawIngameControls counts the loaded
	/// crates when it is pressed.
	/// </summary>
	public GameObject caractivate;
	/// <summary>
	/// Button that returns from truck to crane. In car mode DistanceCheck shows it only near
	/// cranepozisyon.
	/// </summary>
	public GameObject craneactivate;
	public GameObject cameraswitch;
	
	/// <summary>
	/// Crate count from the last caractivate press, shown on the KargoEksik message.
	/// </summary>
	int yuklenenkonteynir;
	//
	//Texture atlas
	//
	public Texture menuTexture;
	public Texture howtoplayTexture;
	public Texture backgroundFillTexture;
	public Texture secondaryMenusBackgroundTexture;
	public Texture guiAtlas1;
	public Texture guiAtlas2;
	
	//
	//Font parameters
	//

	public int timeRunningLowThreshold = 10;

	/// <summary>
	/// Design sizes in points, before scaling. FontAdjustments multiplies each by the TextureScale
	/// of the graphic it is drawn on, then ChooseFont snaps the result to a size that has a font
	/// asset.
	/// </summary>
	public int ingameTimeFontSize = 100;
	public int menuLabelsFontSize = 100;
	public int ingameScoreFontSize = 75;
	public int ingameScoreEnlargedFontSize = 85;
	public int levelOverStatisticsFontSize = 120;
	public int levelOverTotalFontSize = 140;
	public int levelMenuNumberFontSize = 270;
	public int levelMenuNumberInactiveFontSize = 230;
	
	public int levelMenuBestScoreFontSize = 54;
	
	/// <summary>
	/// Text areas inside ingameStatisticsHolder's texture. ResizingAdjustments turns the centre of
	/// scoreRect, (303.5, 193), into the on-screen ScorePoint.
	/// </summary>
	Rect timeRect = new Rect( 183, 10, 331, 122 );
	Rect scoreRect = new Rect( 184, 150, 239, 86 );
	
	//reveal the statistics
	
	Rect msgRect = new Rect( 650, 350, 350, 120 );
	Rect msgRect2 = new Rect( 650, 470, 350, 120 );
	Rect msgRect3 = new Rect( 650, 590, 350, 120 );	
	
	/// <summary>
	/// msgRect to msgRect3 hold the three lines of attentionwindow. msgRect4 and summaryScoreRect
	/// hold resultwindow's reason line and score.
	/// </summary>
	Rect msgRect4 = new Rect( 550, 580, 350, 128 );	
	
	Rect summaryScoreRect = new Rect( 750, 380, 350, 128 );	

	/// <summary>
	/// True while the score is drawn with the larger font after a score change.
	/// UpdateScoreFontEnlargement applies it.
	/// </summary>
	bool scoreIsEnlarged = false;
	
	/// <summary>
	/// Alpha of the low-time pulse overlay, driven by an iTween callback. A value of -1 marks that
	/// no pulse is running.
	/// </summary>
	float pulseAlpha = 0;
	/// <summary>
	/// Counts SetScoreBlendingColor callbacks since the last UpdateScore. The fifth callback
	/// shrinks the score font back.
	/// </summary>
	int blendingFrame = 0;
	
	//
	//Main menu state variables
	//
	
	float menuDisplayTime = 0;
	/// <summary>
	/// Design resolution of 2048 by 1536. Atlases, Align offsets and the screen scales are measured
	/// against it, so at 1024x768 screenScale and screenScaleVertical are both 0.5.
	/// </summary>
	float _intendedScreenWidth = 2048.0f;
	float _intendedScreenHeight = 1536.0f;
	
	//Colors
	
	public Color scoreColor;
	public Color scorePulseColor;
	public Color timeColor;
	public Color menuLabelsColor;
	public Color timeRunningLowColor;
	public Color statisticsColor;
	public Color statisticsTotalColor;
	public Color levelNumberActiveColor;
	public Color levelNumberInactiveColor;
	public Color secondaryMenuBackgroundColor;
	public Color mainMenuBackgroundColor;
	
	//Fonts location
	
	public string ingameStatisticsFont;
	public string menuLabelsFont;
	public string levelOverStatisticsFont;
	public string levelMenuNumberFont;
	public string levelMenuBestScoreFont;
	
	//UI styles
	
	GUIStyle timeStyle;
	GUIStyle menuLabelsStyle;
		
	GUIStyle scoreStyle;
	GUIStyle statisticsStyle;
	GUIStyle statisticsTotalStyle;
	GUIStyle msgStyle;
	GUIStyle levelNumberStyle;
	GUIStyle levelBestStyle;
	GUIStyle levelNumberInactiveStyle;
	
	//UI fonts
	
	Font scoreFont;
	Font scoreFontEnlarged;
	
	//
	//UI atlases
	//
	MyUIAtlas controlsAtlas1;
	MyUIAtlas controlsAtlas2;
	MyUIAtlas menuBackgroundAtlas;
	MyUIAtlas howtoplayAtlas;
	MyUIAtlas secondaryMenusBackgroundAtlas;
	
	//
	//UI graphics
	//	
	
	//Endgame UI declaration
	
	UIGraphic levelClosedGraphic;
	UIGraphic levelOpenGraphic;
	UIGraphic[] medalGraphics;
	UIGraphic secondaryMenusBackground;
	UIGraphic gameSummaryHolder;
	UIGraphic attentionwindow;
	UIGraphic resultwindow;
	
	UIGraphic nextLevelButton;
	UIGraphic levelsButton;
	UIGraphic howtoPlayButton;
	
	UIGraphic highscoreGraphic;
	UIGraphic levelFailedGraphic;
	RotatableUIGraphic[] medalGraphicsOver;
	
	UIGraphic replayButton;
	UIGraphic toMenuButton;
	
	//Main menu UI declaration
	
	UIGraphic menuTextureGraphic;
	UIGraphic menuLeftStripeGraphic;
	UIGraphic menuRightStripeGraphic;
	//UI graphics for menu buttons
	UIGraphic menuStartButton;
	UIGraphic menuStatsButton;
	UIGraphic menuOptionsButton;
	
	UIGraphic howtoplayGraphic;	
	UIGraphic resetProgressButton;
	
	//In-game UI declaration
	
	UIGraphic moveLeftSlightButton;
	UIGraphic moveLeftButton;
	UIGraphic moveRightSlightButton;
	UIGraphic moveRightButton;
	UIGraphic moveUpButton;
	UIGraphic moveDownButton;
	
	UIGraphic upDownHolder;
	UIGraphic okButton;
	
	//UI graphics for pause button
	UIGraphic pauseButton;
	
	UIGraphic exitButton;
	UIGraphic moregamesButton;
	
	//UI graphics for holding the in-game statistics
	UIGraphic ingameStatisticsHolder;
	UIGraphic timePulseGraphic;
	
	/// <summary>
	/// Screen width and height divided by the design resolution. ResizingAdjustments refreshes
	/// them.
	/// </summary>
	float screenScale;
	float screenScaleVertical;
	
	//Sounds
	public AudioClip overSound;
	public AudioClip clickSound;
	public AudioClip timeRunningLowBeep;
	
	//Level properties holder
	LevelLogic levelLogic;
	
	public string fontsFolder;
	
	/// <summary>
	/// ChooseFont loads font assets only at sizes 10, 20, ... up to 300, and snaps any requested
	/// size to that grid.
	/// </summary>
	public static int MIN_STATIC_FONT_SIZE = 10;
	public static int MAX_STATIC_FONT_SIZE = 300;
	public static int STATIC_FONT_SIZE_STEP = 10;
	
	int displayScore = 0;
	
	/// <summary>
	/// Set once the progress reset button is released, so the options screen shows the
	/// confirmation. OptionsCallback clears it each time the screen opens.
	/// </summary>
	bool gameWasReset = false;
	
	public float[] testValues;
	
	/// <summary>
	/// Clones spawned by FStep: cloneobje holds the container prefab, clonefinish the finish marker
	/// and cloneTruck the truck. DestroyLevelObjects removes whichever of them exist.
	/// </summary>
	[HideInInspector]
	public GameObject cloneobje;
	[HideInInspector]
	public GameObject clonefinish;
	[HideInInspector]
	public GameObject cloneTruck;
	
	/// <summary>
	/// Transform tagged waypoint in the spawned level. In car mode LateUpdate turns it to face the
	/// finish.
	/// </summary>
	Transform yon;
	/// <summary>
	/// Dashboard found by tag in FStep. Its speedoMeterDimension is set to 0 each time a level
	/// spawns.
	/// </summary>
	DashBoard _dashboard;
	
	/// <summary>
	/// Screen position of the score text's centre, scaled by ingameStatisticsHolder.ScreenScale. It
	/// is recomputed on every ResizingAdjustments.
	/// </summary>
	public Vector2 ScorePoint {
		get {
			return scorePoint;
		}
	}
	
	/// <summary>
	/// False until the first FirstStep. FirstStep clears it and sets it again in the same call, so
	/// from outside it stays true after that.
	/// </summary>
	public bool OyunBasladi
	{
	    get { return oyunbasladi; }
    }

	/// <summary>
	/// True while the truck is being driven. CarActive sets it, and FStep and FirstStep clear it.
	/// </summary>
	public bool CarMode
	{
		get { return carmode; }
	}
	
	// Use this for initialization

	Vector2 scorePoint;
	bool oyunbasladi = false;
	/// <summary>
	/// Controls that carry no tag in the scene keep their Inspector values. The styles must exist
	/// before InitGraphics, which hands them to AddText. ResizingAdjustments must come last because
	/// it reads the graphics that InitGraphics builds.
	/// </summary>
	void Start () {

		if ( GameObject.FindWithTag("gaz") != null ) {
			gaz = GameObject.FindWithTag("gaz");
		}
		if ( GameObject.FindWithTag("fren") != null ) {
			fren = GameObject.FindWithTag("fren");
		}
		if ( GameObject.FindWithTag("direksiyon") != null ) {
			direksiyon = GameObject.FindWithTag("direksiyon");
		}
		if ( GameObject.FindWithTag("handbrake") != null ) {
			handbrake = GameObject.FindWithTag("handbrake");
		}

		if ( GameObject.FindWithTag("MapCamera") != null ) {
			mapCamera = GameObject.FindWithTag("MapCamera").GetComponent<CarCameras>();
			mapCamera.camera.enabled = false;
		}

		// LevelLogic must sit on the same GameObject, because OnGUI reads its State from the very
		// first call.
		levelLogic = GetComponent <LevelLogic> ();
		
		timeStyle = new GUIStyle();
		menuLabelsStyle = new GUIStyle();
		scoreStyle = new GUIStyle();
		statisticsStyle = new GUIStyle();
		statisticsTotalStyle = new GUIStyle();
		msgStyle = new GUIStyle();
		levelNumberStyle = new GUIStyle();
		levelNumberInactiveStyle = new GUIStyle();
		levelBestStyle = new GUIStyle();
		
		//Some modifications to default styles
		timeStyle.normal.textColor = timeColor;
		menuLabelsStyle.normal.textColor = menuLabelsColor;
		scoreStyle.normal.textColor = scoreColor;		
		
		// Every text style except levelBestStyle is centred. The best-score label is left-aligned
		// under the level number.
		scoreStyle.alignment = menuLabelsStyle.alignment = timeStyle.alignment =
			statisticsStyle.alignment = statisticsTotalStyle.alignment = msgStyle.alignment = levelNumberStyle.alignment = levelNumberInactiveStyle.alignment = 
				TextAnchor.MiddleCenter;
		levelBestStyle.alignment = TextAnchor.MiddleLeft;
		
		// Overflow lets text that is larger than its rect draw past the rect instead of being cut
		// off.
		scoreStyle.clipping = menuLabelsStyle.clipping = timeStyle.clipping = levelBestStyle.clipping =
			statisticsStyle.clipping = statisticsTotalStyle.clipping = msgStyle.clipping = TextClipping.Overflow;
			
		statisticsStyle.normal.textColor = statisticsColor;
		statisticsTotalStyle.normal.textColor = statisticsTotalColor;
		msgStyle.normal.textColor = statisticsTotalColor;
		levelNumberStyle.normal.textColor = levelBestStyle.normal.textColor = levelNumberActiveColor;
		levelNumberInactiveStyle.normal.textColor = levelNumberInactiveColor;
		
		// Every atlas is built against the 2048x1536 design resolution, the same basis that
		// screenScale uses.
		controlsAtlas1 = new MyUIAtlas( guiAtlas1, (int) _intendedScreenWidth, (int) _intendedScreenHeight );
		controlsAtlas2 = new MyUIAtlas( guiAtlas2, (int) _intendedScreenWidth, (int) _intendedScreenHeight );
		menuBackgroundAtlas = new MyUIAtlas( menuTexture, (int) _intendedScreenWidth, (int) _intendedScreenHeight );
		howtoplayAtlas = new MyUIAtlas( howtoplayTexture, (int) _intendedScreenWidth, (int) _intendedScreenHeight );
		secondaryMenusBackgroundAtlas = new MyUIAtlas( secondaryMenusBackgroundTexture, (int) _intendedScreenWidth, (int) _intendedScreenHeight );
		
		InitGraphics();
		ResizingAdjustments();
	}
	
	/// <summary>
	/// One-shot flags for the two score awards in each level: birkere_n1 for loading the crates,
	/// birkerebonus for reaching the finish. FirstStep sets both back to true.
	/// </summary>
	bool birkere_n1 = true;
	bool birkerebonus = true;
	
	/// <summary>
	/// The polling runs only while carmode is true. In crane mode the crane-return button keeps
	/// whatever CarActive(false) set, and no bonus is checked.
	/// </summary>
	private void LateUpdate()
	{
		if ( carmode ) {
			if ( yon ) {
				// LookAt keeps the yon marker pointing at the finish as the truck moves.
				yon.LookAt( levelLogic.FinishPozisyon );
			}
			
			HandBrakeCheck();
			
			DistanceCheck();
			BonusVerelimmi();
		}
	}
	
	/// <summary>
	/// The game view can be resized at any time in the editor, so fonts and sizes are recomputed
	/// every frame there. On devices they are computed once, in Start.
	/// </summary>
	void Update(){
		if ( Application.isEditor ) {
			//Just for testing
			this.ResizingAdjustments();
		}
	}
	
	/// <summary>
	/// Each group of fonts is scaled by the graphic that holds its text: in-game fonts by
	/// ingameStatisticsHolder, result fonts by attentionwindow, level-menu fonts by
	/// secondaryMenusBackground, and menu labels by screenScale. For example, with a TextureScale
	/// of 0.5 the 100-point time font asks ChooseFont for size 50. The names of the loaded assets
	/// are collected in debug for the overlay in OnGUI.
	/// </summary>
	void FontAdjustments() {
		
		float scaleFactor; //We must adjust the font size to the container it will be placed on.
		
		scaleFactor = ingameStatisticsHolder.TextureScale;
		int timeFontSize = (int)(ingameTimeFontSize * scaleFactor);
		int scoreFontSize = (int)(ingameScoreFontSize * scaleFactor);
		int scoreFontSizeEnlarged = (int)(ingameScoreEnlargedFontSize * scaleFactor);
		
		scaleFactor = attentionwindow.TextureScale;
		int levelOverStatisticsFontSize = (int)(this.levelOverStatisticsFontSize * scaleFactor);
		int levelOverTotalFontSize = (int)(this.levelOverTotalFontSize * scaleFactor);
		
		scaleFactor = secondaryMenusBackground.TextureScale;
		int levelMenuNumberFontSize = (int)(this.levelMenuNumberFontSize * scaleFactor);
		int levelMenuNumberInactiveFontSize = (int)(this.levelMenuNumberInactiveFontSize * scaleFactor);
		int levelMenuBestScoreFontSize = (int)(this.levelMenuBestScoreFontSize * scaleFactor);
		
		scaleFactor = screenScale;
		int menuLabelsFontSize = (int)(this.menuLabelsFontSize * scaleFactor);
		
		string fontDisplayName = null;
		
		// debug is rebuilt from scratch on each call, starting with the current resolution.
		debug = "Resolution: " + Screen.width + "x" + Screen.height;
		
		timeStyle.font = ChooseFont( ingameStatisticsFont, timeFontSize, out fontDisplayName );
		debug += "\nTime font: " + fontDisplayName;
		
		statisticsStyle.font = ChooseFont( levelOverStatisticsFont, levelOverStatisticsFontSize, out fontDisplayName );
		debug += "\nLevel over score/bonus font: " + fontDisplayName;
		statisticsTotalStyle.font = ChooseFont( levelOverStatisticsFont, levelOverTotalFontSize, out fontDisplayName );
		// msgStyle gets the same font as statisticsTotalStyle, which attentionwindow uses for its
		// three lines.
		msgStyle.font = ChooseFont( levelOverStatisticsFont, levelOverTotalFontSize, out fontDisplayName );
		debug += "\nLevel over total score font: " + fontDisplayName;

		levelNumberStyle.font = ChooseFont( levelMenuNumberFont, levelMenuNumberFontSize, out fontDisplayName );
		debug += "\nOpen level number font: " + fontDisplayName;
		levelNumberInactiveStyle.font = ChooseFont( levelMenuNumberFont, levelMenuNumberInactiveFontSize, out fontDisplayName );
		debug += "\nClosed level number font: " + fontDisplayName;
		levelBestStyle.font = ChooseFont( levelMenuBestScoreFont, levelMenuBestScoreFontSize, out fontDisplayName );
		debug += "\nBest level score font: " + fontDisplayName;

		
		scoreFont = ChooseFont( ingameStatisticsFont, scoreFontSize, out fontDisplayName );
		debug += "\nIn-game score font: " + fontDisplayName;
		
		scoreFontEnlarged = ChooseFont( ingameStatisticsFont, scoreFontSizeEnlarged, out fontDisplayName );
		debug += "\nIn-game time font: " + fontDisplayName;
		
		menuLabelsStyle.font = ChooseFont( menuLabelsFont, menuLabelsFontSize, out fontDisplayName );
		debug += "\nIn-game time enlarged font: " + fontDisplayName;
		
		// scoreStyle takes one of the two fonts loaded above, so the enlargement state survives a
		// resize.
		UpdateScoreFontEnlargement();
		
	}
	
	//Called explicitly to enlarge / retract the score font
	void UpdateScoreFontEnlargement(){
		// Only swaps between the two preloaded fonts, so it can run on every tween update without
		// loading any asset.
		scoreStyle.font = scoreIsEnlarged?scoreFontEnlarged:scoreFont;
	}
	
	/// <summary>
	/// At 1024x768, screenScale is 0.5. The menu and how-to-play graphics are then capped at their
	/// screen width minus 100 pixels, and ScorePoint becomes (151.75, 96.5) if
	/// ingameStatisticsHolder.ScreenScale is also 0.5.
	/// </summary>
	void ResizingAdjustments(){
		screenScale = Screen.width / _intendedScreenWidth;
		screenScaleVertical = Screen.height / _intendedScreenHeight;
		FontAdjustments();
		
		// Subtracting 200 design units, scaled to the screen, from the centred graphic leaves a
		// margin of 100 units on each side at any resolution.
		menuTextureGraphic.Constraints.HorizontalSize = menuTextureGraphic.ScreenWidth - 200 * screenScale;
		howtoplayGraphic.Constraints.HorizontalSize = howtoplayGraphic.ScreenWidth - 200 * screenScale;
		
		float sc = ingameStatisticsHolder.ScreenScale;
		scorePoint = new Vector2( scoreRect.center.x * sc, scoreRect.center.y * sc );
	}
	
	/// <summary>
	/// Builds every UIGraphic once from named texture regions of the atlases. Each graphic has a
	/// 'normal' entry, and the reset and pause buttons also have an 'on' entry. Align sets a
	/// pattern and optional offsets, and the display methods later overwrite many of these on every
	/// call.
	/// </summary>
	void InitGraphics( ) {
		Dictionary<string, MyUITexture> variations = new Dictionary<string, MyUITexture>();	
		
		variations.Add( "normal", new UIAtlasTexture( menuBackgroundAtlas, 100, 0, 1848, 1536 ) );
		menuTextureGraphic = new UIGraphic(variations);
		menuTextureGraphic.Align = new GraphicAlign( AlignPattern.MiddleCenter );
		GraphicConstraints constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		constr.HorizontalSize = menuTextureGraphic.ScreenWidth;
		constr.VerticalSize = menuTextureGraphic.ScreenHeight;
		menuTextureGraphic.Constraints = constr;
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( howtoplayAtlas, 0, 0, 2048, 2048 ) );
		howtoplayGraphic = new UIGraphic(variations);
		howtoplayGraphic.Align = new GraphicAlign( AlignPattern.MiddleCenter );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		constr.HorizontalSize = howtoplayGraphic.ScreenWidth;
		constr.VerticalSize = howtoplayGraphic.ScreenHeight;
		howtoplayGraphic.Constraints = constr;
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1115, 151, 550, 147 ) );
		menuStartButton = new UIGraphic(variations);
		menuStartButton.Align = new GraphicAlign( AlignPattern.TopCenter );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		menuStartButton.Constraints = constr;
		
		//Declaring other UI components
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1115, 300, 550, 147 ) );
		menuOptionsButton = new UIGraphic(variations);
		menuOptionsButton.Align = new GraphicAlign( AlignPattern.BottomRight );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		menuOptionsButton.Constraints = constr;
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 563, 151, 550, 147 ) );
		menuStatsButton = new UIGraphic(variations);
		menuStatsButton.Align = new GraphicAlign( AlignPattern.BottomCenter );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		menuStatsButton.Constraints = constr;
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1283, 1016, 264, 254 ) );
		variations.Add( "on", new UIAtlasTexture( controlsAtlas1, 1793, 1055, 195, 283 ) );
		resetProgressButton = new UIGraphic(variations);
		resetProgressButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, 30 );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1115, 2, 550, 147 ) );
		howtoPlayButton = new UIGraphic(variations);
		howtoPlayButton.Align = new GraphicAlign( AlignPattern.BottomLeft );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		howtoPlayButton.Constraints = constr;
		
		// The secondary menu background takes its size limits from menuTextureGraphic, so both
		// backgrounds are constrained to the same screen size.
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( secondaryMenusBackgroundAtlas, 0, 0, 2048, 1536 ) );
		secondaryMenusBackground = new UIGraphic(variations);
		secondaryMenusBackground.Align = new GraphicAlign( AlignPattern.MiddleCenter );
		constr = new GraphicConstraints();
		constr.constraintRule = ConstraintRule.TakeMin;
		constr.HorizontalSize = menuTextureGraphic.ScreenWidth;
		constr.VerticalSize = menuTextureGraphic.ScreenHeight;
		secondaryMenusBackground.Constraints = constr;
		
		// Text rects inside the level tile texture: the number on top, then the Best label and the
		// score below it. Both tile graphics share the number rect.
		Rect levelNumberTextRect = new Rect( 38, 30, 233, 182 );
		Rect levelBestTextRect = new Rect( 41, 190, 154, 38 );
		Rect levelBestScoreTextRect = new Rect( 41, 243, 154, 38 );
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1667, 326, 320, 322 ) );
		levelOpenGraphic = new UIGraphic(variations);
		levelOpenGraphic.AddText("levelNumber", levelNumberStyle, levelNumberTextRect);
		levelOpenGraphic.AddText("bestLabel", levelBestStyle, levelBestTextRect);
		levelOpenGraphic.AddText("bestScore", levelBestStyle, levelBestScoreTextRect);
		levelOpenGraphic.Align = new GraphicAlign( AlignPattern.TopLeft );
		// Both tiles allow variations because DisplayLevelsMenu draws each one up to fifteen times
		// per call, setting Variation to the level number each time.
		levelOpenGraphic.AllowVariations();
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1667, 2, 326, 322 ) );
		levelClosedGraphic = new UIGraphic(variations);
		levelClosedGraphic.AddText("levelNumber", levelNumberInactiveStyle, levelNumberTextRect);
		levelClosedGraphic.Align = new GraphicAlign( AlignPattern.TopLeft );
		levelClosedGraphic.AllowVariations();
		
		// The array is sized by CannonLevel.ACHIEVEMENT_GRADATIONS and filled for indices 0 to 2.
		// DisplayLevelsMenu indexes it with medal - 1, so medal values 1 to 3 select these
		// graphics.
		medalGraphics = new UIGraphic[CannonLevel.ACHIEVEMENT_GRADATIONS];
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 972, 1287, 158, 157 ) );
		medalGraphics[0] = new UIGraphic(variations);
		medalGraphics[0].Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 810, 1222, 160, 157 ) );
		medalGraphics[1] = new UIGraphic(variations);
		medalGraphics[1].Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();	
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1283, 1272, 160, 157 ) );
		medalGraphics[2] = new UIGraphic(variations);
		medalGraphics[2].Align = new GraphicAlign( AlignPattern.TopLeft );
		//End of level over UI
		
		variations = new Dictionary<string, MyUITexture>();	
		// attentionwindow holds the three-line pop-ups from DisplayMsg, and resultwindow holds the
		// end-of-level score and reason. Both are centred and shifted by -100 vertically.
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas2, 2, 986, 1558, 982 ) );
		attentionwindow = new UIGraphic(variations);
		
		attentionwindow.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, -100 );
		attentionwindow.AddText("msg", statisticsTotalStyle, msgRect );
		attentionwindow.AddText("msg2", statisticsTotalStyle, msgRect2 );
		attentionwindow.AddText("msg3", statisticsTotalStyle, msgRect3 );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas2, 2, 2, 1558, 982 ) );
		resultwindow = new UIGraphic(variations);
		
		resultwindow.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, -100 );
		resultwindow.AddText("score", statisticsStyle, summaryScoreRect );
		resultwindow.AddText("msg4", statisticsStyle, msgRect4 );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 2, 595, 550, 147 ) );
		nextLevelButton = new UIGraphic(variations);
		nextLevelButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 2, 744, 550, 147 ) );
		exitButton = new UIGraphic(variations);
		exitButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 2, 446, 550, 147 ) );
		okButton = new UIGraphic(variations);
		okButton.Align = new GraphicAlign( AlignPattern.BottomCenter );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1106, 449, 550, 147 ) );
		moregamesButton = new UIGraphic(variations);
		moregamesButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 563, 300, 550, 147 ) );
		replayButton = new UIGraphic(variations);
		replayButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 554, 598, 550, 147 ) );
		toMenuButton = new UIGraphic(variations);
		toMenuButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 563, 2, 550, 147 ) );
		levelsButton = new UIGraphic(variations);
		levelsButton.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 2, 2, 559, 442 ) );
		highscoreGraphic = new UIGraphic(variations);
		highscoreGraphic.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 554, 896, 450, 324 ) );
		levelFailedGraphic = new UIGraphic(variations);
		levelFailedGraphic.Align = new GraphicAlign( AlignPattern.TopLeft );
		
		// DisplayGameSummary indexes medalGraphicsOver directly with GameStats.GetMedal, so the
		// array covers medal values 0 to 3.
		medalGraphicsOver = new RotatableUIGraphic[4];
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 2, 1042, 275, 269 ) );
		medalGraphicsOver[0] = new RotatableUIGraphic( variations );
		medalGraphicsOver[0].Align = new GraphicAlign(AlignPattern.TopLeft);
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 279, 1042, 271, 269 ) );
		medalGraphicsOver[1] = new RotatableUIGraphic( variations );
		medalGraphicsOver[1].Align = new GraphicAlign(AlignPattern.TopLeft);
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1658, 650, 275, 269 ) );
		medalGraphicsOver[2] = new RotatableUIGraphic( variations );
		medalGraphicsOver[2].Align = new GraphicAlign(AlignPattern.TopLeft);
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1006, 1016, 275, 269 ) );
		medalGraphicsOver[3] = new RotatableUIGraphic( variations );
		medalGraphicsOver[3].Align = new GraphicAlign(AlignPattern.TopLeft);
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1106, 747, 502, 267 ) );
		// Holds the live score and time texts. FontAdjustments scales the in-game fonts by this
		// graphic's TextureScale.
		ingameStatisticsHolder = new UIGraphic(variations);
		ingameStatisticsHolder.Align = new GraphicAlign(AlignPattern.TopLeft);
		ingameStatisticsHolder.AddText("score", scoreStyle, scoreRect);
		ingameStatisticsHolder.AddText("time", timeStyle, timeRect);
		
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 1610, 921, 392, 132 ) );
		// DisplayIngameStatistics draws this with a pulsing alpha once time is running low.
		timePulseGraphic = new UIGraphic( variations );
		timePulseGraphic.Align = new GraphicAlign(AlignPattern.TopLeft, 108, 0);
		
		float pauseRightMargin = 10;
		variations = new Dictionary<string, MyUITexture>();
		variations.Add( "normal", new UIAtlasTexture( controlsAtlas1, 552, 1222, 256, 263 ) );
		variations.Add( "on", new UIAtlasTexture( controlsAtlas1, 1549, 1055, 242, 249 ) );
		pauseButton = new UIGraphic(variations);
		// The pause button sits 510 design units from the left and 10 from the top.
		pauseButton.Align = new GraphicAlign( AlignPattern.TopLeft, (pauseRightMargin + 500), pauseRightMargin );
		pauseButton.AllowVariations();
	}
	
	/// <summary>
	/// True between CarActive(true) and the next CarActive(false) or FStep. It gates LateUpdate's
	/// checks and the crane-return button in MyDrawIngameControls.
	/// </summary>
	bool carmode = false;
	/// <summary>
	/// OnGUI calls this several times a frame while the state is InProgress, so a press check can
	/// fire more than once per press, and one-shot flags guard the score. A caractivate press
	/// counts the crates on the trailer. A full load enables the crates' checks and switches to
	/// driving. A short load moves to KargoEksik, whose message compares yuklenenkonteynir with
	/// levelLogic.KargoSayisi. The crane-return button acts only in car mode.
	/// </summary>
	void MyDrawIngameControls(bool active){
		
		if (caractivate != null) {
			if (caractivate.GetComponent<ZALREVIA_Collider>().Pressed) {
				yuklenenkonteynir = this.KargoCheck();
				
				if (yuklenenkonteynir == levelLogic.KargoSayisi) {
					CrateActivate(cloneobje, true);
				    // birkere_n1 limits this award to one. OnGUI can reach this line several times
				    // while the button reads as pressed. FirstStep sets the flag back to true for
				    // each level.
				    if ( birkere_n1 ) {
						UpdateScore(true);
						birkere_n1 = false;
					}
					CarActive(true);
					Debug.Log("Kargolar tamam");
				} else {
					levelLogic.State = GameState.KargoEksik;
				}
			}
		}
		
		if ( craneactivate != null ) {
			if (craneactivate.GetComponent<ZALREVIA_Collider>().Pressed == true && carmode == true) {
				CarActive(false);
			}
		}
		
		DisplayIngameStatistics(active);
		// Variation 0 and the 'normal' texture give the pause button its running look.
		// DisplayPauseMenu draws the same graphic with Variation 1 and 'on'.
		pauseButton.Variation = 0;
		// When active is false the button is not drawn at all. The only call, from OnGUI, passes
		// true.
		if( active && pauseButton.DrawButton("normal").Pressed ) {
			audio.PlayOneShot( clickSound );
			levelLogic.State = GameState.Paused;
		}
	}
	
	/// <summary>
	/// Text for the on-screen overlay, filled by FontAdjustments. It is shown only when
	/// showDebuggingInformation is set.
	/// </summary>
	string debug;
	public bool showDebuggingInformation = false;
	
	/// <summary>
	/// Unity calls OnGUI once per GUI event, several times a frame, so every screen method here
	/// must tolerate repeated calls. In GameOver, the remaining level clones are destroyed on each
	/// call before the summary is drawn over the dimmed scene. KargoReady, KargoEksik and HandBrake
	/// all go through DisplayMsg, which stops time until OK is pressed.
	/// </summary>
	void OnGUI() {
		switch( levelLogic.State ) {
		case GameState.MainMenu:
			DisplayMainMenu();
			break;
		case GameState.LevelSelection:
			DisplayLevelsMenu();
			break;
		case GameState.HowToPlay:
			DisplayHowToPlay();
			break;
		case GameState.StatsMenu:
			DisplayStatsMenu();
			break;
		case GameState.OptionsMenu:
			DisplayOptionsMenu();
			break;
		case GameState.InProgress:
			MyDrawIngameControls( true );
			break;
		case GameState.Paused:
			DisplayGameInactiveEffect();
			DisplayPauseMenu();
			break;
		case GameState.GameOver:
			DestroyLevelObjects();
			DisplayGameInactiveEffect();
			DisplayGameSummary();
			break;
		case GameState.KargoEksik:
			DisplayMsg("Missing container!.. ","Loaded container: "+yuklenenkonteynir.ToString(),"Must be ("+levelLogic.KargoSayisi.ToString()+") container on trailer.");
			break;
		case GameState.KargoReady:
			YuklemeTamamOyunBaslasin();
			break;
		case GameState.HandBrake:
			DisplayMsg("Handbrake is >>ON<< now !...","Tap handbrake button for >>OFF<<","");
			break;
		default:
			break;
		}
		
		// The overlay forces opaque white and restores GUI.color afterwards, so no screen's tint
		// leaks into it or out of it.
		if( debug != null && showDebuggingInformation ) {
			Color plastColor = GUI.color;
			GUI.color = new Color(1, 1, 1, 1);
			GUI.Label( new Rect( 0.2f * Screen.width, 0.38f * Screen.height, Screen.width, Screen.height ), debug);
			GUI.color = plastColor;
		}
	}
	
	/// <summary>
	/// Order matters here. UpdateScore(true) sets scoreIsEnlarged, and the lines after it clear it
	/// again. menuDisplayTime = 0 replays the main menu slide-in, and summaryStartTime = 0 makes
	/// DisplayGameSummary restart its reveal on the next call. iTween.Stop then stops all running
	/// iTween tweens.
	/// </summary>
	public void ResetAll() {
		UpdateScore(true);
		menuDisplayTime = 0;
		summaryStartTime = 0;
		scoreIsEnlarged = false;
		UpdateScoreFontEnlargement();
		iTween.Stop();
	}
	
	/// <summary>
	/// artirazalt picks the sign and colour: true adds points and shows a blue '+', false subtracts
	/// them and shows a red '-'. The amount is a random factor from 20 to 54 times the remaining
	/// seconds, integer-divided by 60. For example, 30 × 90 / 60 gives 45, and with no time left it
	/// gives 0. LevelLogic.ScoreYaz applies the amount, ScoreFlash shows it, and a 1.5-second tween
	/// fades the score colour back to scoreColor while the font is briefly enlarged.
	/// </summary>
	public void UpdateScore( bool artirazalt ) {
		Color actionColor;
		string messageSign;
		if (artirazalt) {
			messageSign = "+";
			actionColor = Color.blue;
		} else {
			messageSign = "-";
			actionColor = Color.red;
		}
		
		// Random.Range with int arguments excludes its upper bound, so the factor never reaches
		// 55. The multiplication runs before the integer division, so only the final division
		// truncates.
		int timePoint  = UnityEngine.Random.Range( 20, 55 ) * levelLogic.GetRemainingTime() / 60;
		levelLogic.ScoreYaz(timePoint, artirazalt);
		ScoreFlash.Push(messageSign+timePoint.ToString(), actionColor);
		
		// blendingFrame restarts so that SetScoreBlendingColor shrinks the font after a fixed
		// number of updates of this new tween.
		blendingFrame = 0;
		Vector3 pulse = new Vector3(scorePulseColor.r, scorePulseColor.g, scorePulseColor.b);
		Vector3 endvalue = new Vector3(scoreColor.r,scoreColor.g, scoreColor.b);
		iTween.ValueTo( gameObject, iTween.Hash("from", pulse, "to", endvalue, "time", 1.5f, "onUpdate", "SetScoreBlendingColor", "easeType", "easeOutQuad" ) );
		scoreIsEnlarged = true;
		UpdateScoreFontEnlargement();
	}
	
	/// <summary>
	/// Receives each iTween colour update as a Vector3 of RGB values, and the three-argument Color
	/// constructor sets alpha to 1. On the fifth callback, when blendingFrame is 4, the score font
	/// returns to normal size, while the colour keeps fading for the rest of the 1.5 seconds.
	/// </summary>
	void SetScoreBlendingColor(Vector3 value){
		scoreStyle.normal.textColor = new Color(value.x, value.y, value.z);
		if ( blendingFrame == 4 ) {
			scoreIsEnlarged = false;
			UpdateScoreFontEnlargement();
		}
		blendingFrame++;
	}
	
	
	/// <summary>
	/// Writes the score and the remaining time, as m:ss, into the holder and draws it. At or below
	/// timeRunningLowThreshold seconds, the pulse overlay is drawn with its GUI.color alpha taken
	/// from pulseAlpha. Above the threshold pulseAlpha is reset to -1, so the next low-time stretch
	/// starts a fresh tween.
	/// </summary>
	void DisplayIngameStatistics(bool active) {
		int timeRemaining = levelLogic.GetRemainingTime();
		
		GameStats stats = levelLogic.GetStatistics();
		
		ingameStatisticsHolder.SetText("score", stats.GetScore().ToString());
		ingameStatisticsHolder.SetText("time",GetTimeString( timeRemaining ));

		ingameStatisticsHolder.DrawTexture();
		
		if( timeRemaining <= timeRunningLowThreshold ) {
			// A negative alpha means no pulse tween has started yet. Starting one sets it to 0, so
			// OnGUI, which runs several times per frame, does not start a new tween on every call.
			if( pulseAlpha < 0 ) {
				// The tween ping-pongs alpha between 0 and 1 every half second and calls
				// SetPulseAlpha on each update.
				iTween.ValueTo( gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "SetPulseAlpha", "easeType", "easeInOutQuad", "loopType", "pingPong", "oncomplete", "PulseCycleComplete" ) );
				pulseAlpha = 0;
			}
			// GUI.color is saved and restored so the pulse alpha does not tint the controls drawn
			// after it.
			Color plastColor = GUI.color;
			GUI.color = new Color(1,1,1,pulseAlpha);
			timePulseGraphic.DrawTexture();
			GUI.color = plastColor;
		} else {
			pulseAlpha = -1;
		}
		
	}
	
	/// <summary>
	/// Besides storing the alpha, this beeps when Time.time crossed a half-second mark during the
	/// last frame. For example, at Time.time 2.51 with deltaTime 0.02, (int)3.01 is 3 and (int)2.99
	/// is 2, so it beeps. The next crossing comes near 3.5, which gives about one beep per second.
	/// </summary>
	void SetPulseAlpha( float value ) {
		pulseAlpha = value;
		//This is to play the sound midway between the tweening cycles
		bool isEchangingColor = (int) (Time.time + .5f) > (int) (Time.time - Time.deltaTime + .5f);
		if( isEchangingColor ) {
			audio.PlayOneShot( timeRunningLowBeep, 1.0f );
		}
	}
	
	/// <summary>
	/// Draws over the dimmed scene: a resume button in the pause button's 'on' look, then a column
	/// of Replay, Menu, Levels, Next and Exit buttons offset from the centre, plus a more-games
	/// button at the bottom left. Menu and Levels restore Time.timeScale to 1 and replay the main
	/// menu intro. When levelLogic.NextLevelAvailable is false, Next is drawn at 40% alpha and
	/// cannot be pressed.
	/// </summary>
	void DisplayPauseMenu() {
		
		//Google AdMob関連
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.TOP_RIGHT);
        AdmobAd.Instance().ShowBannerAd();
		
		pauseButton.Variation = 1;
		if (pauseButton.DrawButton("on").Pressed) {
			AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BOTTOM_LEFT);
        	AdmobAd.Instance().ShowBannerAd();
			
			// SkipNextRelease is called on the shared pause graphic before the state returns to
			// InProgress, where the same graphic is drawn again with its Pressed check.
			pauseButton.SkipNextRelease();
			levelLogic.State = GameState.InProgress;
		}
		
		//Buttons position
		replayButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, -250 );
		toMenuButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, -100 );
		levelsButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, 50 );
		nextLevelButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, 200 );
		exitButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, 350 );
		moregamesButton.Align = new GraphicAlign( AlignPattern.BottomLeft, 0, 0 );
		
		if ( replayButton.DrawButton().Released ) {
			DestroyLevelObjects();
			levelLogic.RestartLevel();
		}
		
		if ( toMenuButton.DrawButton().Released ) {
			DestroyLevelObjects();
			Time.timeScale = 1;
			menuDisplayTime = 0;
			levelLogic.State = GameState.MainMenu;
		}
		
		if ( levelsButton.DrawButton().Released ) {
			DestroyLevelObjects();
			Time.timeScale = 1;
			menuDisplayTime = 0;
			levelLogic.State = GameState.LevelSelection;
		}
		
		if ( levelLogic.NextLevelAvailable() ) {
			if ( nextLevelButton.DrawButton().Released ) {
				levelLogic.NextLevel();
			}
		} else {
			Color _col = GUI.color;
			GUI.color = new Color(1, 1, 1, 0.4f);
			nextLevelButton.DrawTexture();
			GUI.color = _col;
		}
		
		if ( exitButton.DrawButton().Released ) {
			AdmobAd.Instance().LoadInterstitialAd(false);
			AdmobAd.Instance().ShowInterstitialAd();
			Application.Quit();
		}
		
		if ( moregamesButton.DrawButton().Released ) {
			Application.OpenURL("market://search?q=sampledeveloper");
		}
	}
	
	/// <summary>
	/// Stretches backgroundFillTexture over the whole screen, tinted by color. The alpha of color
	/// sets how much of the scene shows through, for example 0.8 in DisplayGameInactiveEffect.
	/// </summary>
	void FillScreen(Color color) {
		Rect _screenRect = new Rect( 0,0,Screen.width,Screen.height);
		Color plastColor = GUI.color;
		GUI.color = color;
		GUI.DrawTexture( _screenRect, backgroundFillTexture );
		GUI.color = plastColor;
	}
	
	/// <summary>
	/// Shows only the games-played count, in timeStyle, centred in the top 80% of the screen, with
	/// the back button below it.
	/// </summary>
	void DisplayStatsMenu(){
		
		FillScreen(secondaryMenuBackgroundColor);
		
		secondaryMenusBackground.DrawTexture();
		
		GameStats _stats = levelLogic.GetStatistics();
		 
		int _gamesPlayed = _stats.GetGamesPlayed();
		
		string _wholeText =
			"Games Played:\t\t" + _gamesPlayed.ToString();
		
		GUI.Label( new Rect( 0, 0, Screen.width, Screen.height * 0.8f ), _wholeText, timeStyle );
		
		DrawBottomBackToMenuButton();
	}
	
	/// <summary>
	/// Has two states keyed on gameWasReset. Before a reset it shows the warning and the trash bin
	/// button. Once the button is released it shows only the confirmation, so ResetGameProgress
	/// runs once per visit because the button is no longer drawn.
	/// </summary>
	void DisplayOptionsMenu(){

		FillScreen(secondaryMenuBackgroundColor);
		
		secondaryMenusBackground.DrawTexture();
		
		GameStats _stats = levelLogic.GetStatistics();
		
		string _wholeText;
		if ( !gameWasReset ) {
			
			_wholeText = "Pressing the trash bin \nwill reset your game progress";
			GUI.Label( new Rect( 0, 0, Screen.width, Screen.height * 0.55f ), _wholeText, menuLabelsStyle );
			
			if ( resetProgressButton.DrawButton().Released ) {
				_stats.ResetGameProgress();
				gameWasReset = true;
			}
			
		} else {
			_wholeText = "Game progress was reset";
			GUI.Label( new Rect( 0, 0, Screen.width, Screen.height * 0.6f ), _wholeText, menuLabelsStyle );
		}
		
		DrawBottomBackToMenuButton();
	}
	
	/// <summary>
	/// Uses the one-argument ToMenuCallback, which leaves menuDisplayTime alone, so the main menu
	/// reappears already slid in.
	/// </summary>
	void DrawBottomBackToMenuButton() {
		toMenuButton.Align = new GraphicAlign( AlignPattern.BottomCenter, 0, -100 );
		if ( toMenuButton.DrawButton().Released ) {
			ToMenuCallback();
		}
	}
	
	/// <summary>
	/// Lays out a fixed grid of 3 rows by 5 columns of level tiles, numbered row by row from 1 to
	/// 15, on the secondary background. Tiles up to lastUnlockedLevel use the open graphic, with
	/// best score and medal. Other tiles use the closed graphic, and numbers above levelCount are
	/// left blank. Releasing any tile shows an interstitial and moves the banner, but only an open
	/// tile starts its level.
	/// </summary>
	void DisplayLevelsMenu() {
		//AdMob 
		
		AdmobAd.Instance().HideBannerAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
		
		FillScreen(secondaryMenuBackgroundColor);
		
		//Draw background
		secondaryMenusBackground.DrawTexture();
		
		//Position in-game controls
		
		int rowCount = 3;
		int columnCount = 5;
		int columnWidth = 390;
		int rowHeight = 400;
		
		levelClosedGraphic.BoundingRect = secondaryMenusBackground.PositionOnScreen;
		levelOpenGraphic.BoundingRect = secondaryMenusBackground.PositionOnScreen;
		
		for( int i = 0; i < CannonLevel.ACHIEVEMENT_GRADATIONS; i++ ){
			medalGraphics[i].BoundingRect = secondaryMenusBackground.PositionOnScreen;
		}
		
		int levelCount = levelLogic.LevelCount;
		
		// The horizontal offset centres the grid in the design width: 0.5 × (2048 − 390 × 5 + 75)
		// gives 86. The vertical offset works out as 0.5 × (1536 − 1170 + 50), which gives 208.
		int offsetX = (int) (0.5f * (_intendedScreenWidth - columnWidth * columnCount + 75));
		int offsetY = (int) (0.5f * (_intendedScreenHeight - columnWidth * rowCount + 50));
		
		GameStats stats = levelLogic.GetStatistics();
		// The level after the last completed one is unlocked, capped at levelCount. With 3 of 12
		// levels completed, levels 1 to 4 are open.
		int lastUnlockedLevel = Mathf.Min( stats.GetLastLevelCompleted() + 1, levelCount );
		
		Color _col = GUI.color;
		for( int j = 0; j < rowCount; j++ ){
			for( int i = 0; i < columnCount; i++ ){
				// Row j and column i map to level j × 5 + i + 1, so j = 1, i = 2 is level 8.
				int levelNumber = j * columnCount + i + 1;
				
				bool isOpen = levelNumber <= lastUnlockedLevel;
				bool isInRange = levelNumber <= levelCount;
				
				int medalToDisplay = 0;
				
				UIGraphic _graphic = isOpen ? levelOpenGraphic : levelClosedGraphic;
				
				_graphic.Align.OffsetX = offsetX + i * columnWidth;
				_graphic.Align.OffsetY = offsetY + j * rowHeight;
				if ( isInRange ) {
					_graphic.SetText("levelNumber", levelNumber.ToString());
				} else {
					_graphic.SetText("levelNumber", string.Empty);
				}
				
				if ( isOpen ) {
					medalToDisplay = stats.GetLevelMedal( levelNumber );
					int highscore = stats.GetLevelHighscore( levelNumber );
					_graphic.SetText("bestLabel", highscore > 0 ? "Best" : string.Empty);
					_graphic.SetText("bestScore", highscore > 0 ? highscore.ToString() : string.Empty);
				}
				
				// When the loop reaches the first tile past levelCount, GUI.color drops to 40%
				// alpha and stays there until after the loop. That tile and every later one are
				// therefore dimmed. With 15 or more levels nothing is dimmed.
				if( levelNumber == levelCount + 1 ){
					GUI.color = new Color (1, 1, 1, 0.4f);
				}
				
				_graphic.Variation = levelNumber;
				if( _graphic.DrawButton().Released ){
					AdmobAd.Instance().LoadInterstitialAd(false);
					AdmobAd.Instance().ShowInterstitialAd();
					AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BOTTOM_LEFT);
        			AdmobAd.Instance().ShowBannerAd();
					
  					if ( isOpen  ) {
						levelLogic.StartLevel( levelNumber );
					}
				}
				
				// Medal values start at 1. medalGraphics[medal - 1] is drawn with offsets of 191
				// and 192 from the tile's own offsets.
				if ( medalToDisplay > 0 ) {
					UIGraphic tempstars = medalGraphics[medalToDisplay - 1];
					tempstars.Align.OffsetX = _graphic.Align.OffsetX + 191;
					tempstars.Align.OffsetY = _graphic.Align.OffsetY + 192;
					tempstars.DrawTexture();
				}
			}
		}
		
		GUI.color = _col;
		
		// Leaving this screen also clears the level clones and restores normal time, as the pause
		// menu's Menu button does.
		toMenuButton.Align = new GraphicAlign( AlignPattern.BottomCenter, 0, 0 );
		if( toMenuButton.DrawButton().Released ) {
			DestroyLevelObjects();
			Time.timeScale = 1;
			menuDisplayTime = 0;
			levelLogic.State = GameState.MainMenu;
		}
	}
	
	void DisplayGameInactiveEffect() {
		FillScreen(new Color(0, 0, 0, 0.8f));
	}
	
	/// <summary>
	/// Real time at which the current summary began, where 0 means not started yet. ResetAll sets
	/// it back to 0.
	/// </summary>
	float summaryStartTime = 0;
	/// <summary>
	/// Reveals the result in timed steps measured with Time.realtimeSinceStartup, which keeps
	/// running while Time.timeScale is 0. nextDelay moves forward only once a step has begun, so
	/// each step waits for the ones before it. With a positive score, a highscore with a medal and
	/// a won level, the score counts up from 0.3 to 1.0 s, the highscore badge enters at 1.3 s, the
	/// medal at 2.6 s and the buttons at 3.9 s.
	/// </summary>
	void DisplayGameSummary() {
		AdmobAd.Instance().HideBannerAd();
		
		if ( summaryStartTime == 0 ) {
			summaryStartTime =  Time.realtimeSinceStartup;
		}
		
		float ct = Time.realtimeSinceStartup - summaryStartTime;
		
		GameStats stats = levelLogic.GetStatistics();
		
		int score = stats.GetResultScore();
		bool isHighscore = stats.IsHighscore();
		int medalReceived = stats.GetMedal();
		
		float scale = resultwindow.TextureScale;
		
		float nextDelay; 
		
		//Score
		float scoreDuration = 0.7f;
		float scoreDelay = 0.3f;
		
		//High score indication
		float highscoreDuration = 1;
		
		//Level completed medal
		float medalDuration = 1;
		
		//"Level failed" string
		float levelFailedDuration = 1;
		
		string scoreString = string.Empty;
		string scoreStringModifier = string.Empty;
		
		nextDelay = scoreDelay;
		if( ct > nextDelay ) {
			// Mathf.Lerp clamps its fraction to 1, so the full score stays shown once counting
			// ends. At ct 0.65, for example, the fraction is 0.5 and half the score is shown.
			float _pstep = (ct - nextDelay) / scoreDuration;
			int _partialScore = (int)Mathf.Lerp( 0, score, _pstep );
			scoreString = _partialScore.ToString();
		}
		
		// A score of 0 skips the count-up pause, so the later steps start right after 0.3 s.
		if ( score > 0 ) {
			nextDelay += scoreDuration + scoreDelay;
		}
		
		// RState picks the reason line, and any other value leaves the line empty.
		switch( levelLogic.RState ){
		case ResultState.KargoDustu:
			scoreStringModifier = "Fell Container(s)";
			break;
		case ResultState.SureBitti:
			scoreStringModifier = "Time Over";
			break;
		case ResultState.LevelBasarili:
			scoreStringModifier = "Level Completed.";
			break;
		}
		
		resultwindow.SetText( "score", scoreString );
		resultwindow.SetText( "msg4", scoreStringModifier );
		resultwindow.DrawTexture();
		
		// The highscore badge also needs a medal. If either is missing, the badge is skipped and
		// nextDelay does not advance for it.
		if( ct > nextDelay && isHighscore && medalReceived > 0 ) {
			float _pstep = (ct - nextDelay) / highscoreDuration ;
			float rotatex = Easing.easeOutElastic(-1700, 968, _pstep);
			// Offsets are the window's screen position divided by its TextureScale, plus amounts
			// in design units, the same conversion DisplayMsg uses. The badge's x comes from
			// Easing.easeOutElastic with -1700 and 968 as its end values.
			highscoreGraphic.Align.OffsetX = resultwindow.PositionOnScreen.x/scale + rotatex;
			highscoreGraphic.Align.OffsetY = resultwindow.PositionOnScreen.y/scale + 320;
			highscoreGraphic.DrawTexture();
			
			nextDelay += highscoreDuration + scoreDelay;
		}
		
		if( ct > nextDelay ) {
			float _pstep = (ct - nextDelay) / medalDuration ;
			// medalReceived indexes medalGraphicsOver directly, so a value of 0 also draws a
			// graphic. Angle comes from Easing.easeInOutElastic with -360 and 0 as its end values.
			RotatableUIGraphic _medal = medalGraphicsOver[medalReceived ];
			float rotate = Easing.easeInOutElastic(-360, 0, _pstep);
			_medal.Align.OffsetX = resultwindow.PositionOnScreen.x/scale + 100;
			_medal.Align.OffsetY = resultwindow.PositionOnScreen.y/scale + 700;
			_medal.Angle = rotate;
			_medal.DrawTexture();
			
			nextDelay += medalDuration + scoreDelay;
		}
		
		// The failed badge appears only for a lost level. For a won level, the buttons follow the
		// medal directly.
		if( ct > nextDelay && !levelLogic.LevelSuccess ) {
			float _pstep = (ct - nextDelay) / levelFailedDuration ;
			float slideup = Easing.easeOutElastic(-400, 458, _pstep);
			levelFailedGraphic.Align.OffsetX = resultwindow.PositionOnScreen.x/scale + 1100;
			levelFailedGraphic.Align.OffsetY = resultwindow.PositionOnScreen.y/scale + slideup + 200;
			levelFailedGraphic.DrawTexture();
			
			nextDelay += levelFailedDuration + scoreDelay;
		}
		
		if( ct > nextDelay ) {
			
			// The buttons are realigned to TopLeft and placed along the window's bottom edge, 7
			// design units above it, with Next moved 5 further. Other screens set these graphics
			// back with new GraphicAlign values.
			replayButton.Align.Pattern = AlignPattern.TopLeft;
			replayButton.Align.OffsetX = resultwindow.PositionOnScreen.x/scale;
			toMenuButton.Align.Pattern = AlignPattern.TopLeft;
			toMenuButton.Align.OffsetX = resultwindow.PositionOnScreen.center.x/scale - 200;
			toMenuButton.Align.OffsetY = nextLevelButton.Align.OffsetY = replayButton.Align.OffsetY = resultwindow.PositionOnScreen.yMax/scale - 7;
			nextLevelButton.Align.OffsetX = resultwindow.PositionOnScreen.xMax/scale - 420;
			//Fine tuning
			nextLevelButton.Align.OffsetY += 5;
			
			if ( replayButton.DrawButton().Released ) {
				levelLogic.RestartLevel();
			}
			
			if ( toMenuButton.DrawButton().Released ) {
				// ToMenuCallback(true) restarts the main menu slide-in.
				ToMenuCallback( true );
			}
			
			if ( levelLogic.NextLevelAvailable() ) {
				if ( nextLevelButton.DrawButton().Released ) {
					NextLevelCallback();
				}
			} else {
				Color _col = GUI.color;
				GUI.color = new Color(1, 1, 1, 0.4f);
				nextLevelButton.DrawTexture();
				GUI.color = _col;
			}
		}
	}
	
	/// <summary>
	/// Animates the buttons from menuDisplayTime, which counts up from 0 each time a caller resets
	/// it. How-to-play is eased between 1930 and 80 over the first 0.8 s. Options is eased between
	/// 1930 and -80 from 0.3 to 1.1 s. Start moves vertically from -620 to its resting offset
	/// between 1.2 and 2.4 s.
	/// </summary>
	private void DisplayMainMenu() {
		
		FillScreen( mainMenuBackgroundColor );
		AdmobAd.Instance().HideBannerAd();
		
		menuTextureGraphic.DrawTexture();
		
		float intervalElement = menuDisplayTime/(0.8f);
		
		float intervalStart = (menuDisplayTime - 0.3f) /(0.8f);
		float intervalStart2 = (menuDisplayTime - 1.2f) /(1.2f);
		float intervalStart2Cl = Mathf.Clamp(intervalStart2, 0, 1);
		float intervalScreenMax = Mathf.Clamp(intervalElement, 0, 1);
		float intervalScreenMax2 = Mathf.Clamp(intervalStart, 0, 1);
		
		var EASE_TECH = new Func<float, float, float, float>(Easing.easeOutElastic); 
		
		// Start's final offset is 457 scaled by screenScaleVertical / screenScale. At 4:3 both
		// scales match and the offset is 457. At 1920x1080 it is 457 × 0.703125 / 0.9375, about
		// 343.
		int buttonOffsetY = (int) EASE_TECH(-620, 457f/screenScale * screenScaleVertical,
			intervalStart2Cl );
		int submenuOffsetX = (int) EASE_TECH(1930, 80,
			intervalScreenMax );
		int submenuOffsetX2 = (int) EASE_TECH(1930, -80,
			intervalScreenMax2 );
		
		// At 1920x1080 this ratio is 0.9375 / 0.703125, about 1.333, so the bottom buttons sit at
		// -118 / 1.333, about -88.5, instead of -118 at 4:3.
		float screenScaleFactor = screenScale / screenScaleVertical;
		
		
		menuStartButton.Align.OffsetY = buttonOffsetY + 200;
		howtoPlayButton.Align.OffsetX = submenuOffsetX;
		howtoPlayButton.Align.OffsetY = -(118/screenScaleFactor);
		menuStatsButton.Align.OffsetY = menuOptionsButton.Align.OffsetY = -(118/screenScaleFactor);
		menuOptionsButton.Align.OffsetX = submenuOffsetX2;
		// The exit and more-games buttons are shared with the pause menu, so their Align is set
		// again here on every call.
		exitButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, 300 );
		moregamesButton.Align = new GraphicAlign( AlignPattern.MiddleCenter, 0, -300 );
		
		
		if( menuStartButton.DrawButton().Released ) {
			PlayCallback();
		}

		if( howtoPlayButton.DrawButton().Released ) {
			levelLogic.State = GameState.HowToPlay;
		}
		
		if( menuOptionsButton.DrawButton().Released ) {
			OptionsCallback();
		}
		
		if( menuStatsButton.DrawButton().Released ) {
			StatsCallback();
		}
				
		if( exitButton.DrawButton().Released ) {
			Application.Quit();
		}
		
		if( moregamesButton.DrawButton().Released ) {
			AdmobAd.Instance().LoadInterstitialAd(false);
			AdmobAd.Instance().ShowInterstitialAd();
			Application.OpenURL("market://search?q=sampledeveloper");
		}
		
		// OnGUI calls this for each of its events; the timer advances once a frame, on Repaint.
		if( Event.current.type == EventType.Repaint ) {
			menuDisplayTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Shows the how-to-play image with a back button at the bottom right. Leaving clears the level
	/// clones, restores time and replays the main menu intro.
	/// </summary>
	void DisplayHowToPlay() {
		FillScreen( mainMenuBackgroundColor );
		howtoplayGraphic.DrawTexture();
		
		toMenuButton.Align = new GraphicAlign( AlignPattern.BottomRight, 0, 0 );
		if( toMenuButton.DrawButton().Released ) {
			DestroyLevelObjects();
			Time.timeScale = 1;
			menuDisplayTime = 0;
			levelLogic.State = GameState.MainMenu;
		}
	}
	
	
	void StatsCallback() {
		levelLogic.State = GameState.StatsMenu;
	}
	
	void OptionsCallback() {
		// Clearing gameWasReset each time the options screen opens brings back the warning and the
		// reset button.
		gameWasReset = false;
		levelLogic.State = GameState.OptionsMenu;
	}
	
	void PlayCallback() {
		levelLogic.State = GameState.LevelSelection;
	}
	
	/// <summary>
	/// With resetAnimation true the main menu slide-in replays. Both forms restore Time.timeScale
	/// to 1.
	/// </summary>
	void ToMenuCallback( bool resetAnimation ) {
		if( resetAnimation ) {
			menuDisplayTime = 0;
		}
		levelLogic.State = GameState.MainMenu;
		Time.timeScale = 1;
	}
	
	void ToMenuCallback() {
		ToMenuCallback( false );
	}
	
	void NextLevelCallback() {
		levelLogic.NextLevel();
	}
	
	/// <summary>
	/// Font assets exist only at discrete sizes, so the request is rounded to the nearest step
	/// above MIN_STATIC_FONT_SIZE and clamped to the allowed range. For 87, (87 − 10) / 10 is 7.7,
	/// which rounds to 8, giving 90, loaded as fontsFolder/fontName/fontName-90. Mathf.RoundToInt
	/// rounds halves to even, so 75 gives 6.5, then 6, then 70. A request of 400 clamps to 300.
	/// Resources.Load returns null when no asset has that path.
	/// </summary>
	Font ChooseFont( string fontName, int fontSize, out string fontDisplayName ) {
		int minFontSize = MIN_STATIC_FONT_SIZE;
		int maxFontSize = MAX_STATIC_FONT_SIZE;
		int fontSizeStep = STATIC_FONT_SIZE_STEP;
		
		//Round it to an adjacent font size available
		int appliedFontSize = Mathf.RoundToInt( ( fontSize - minFontSize ) / (float)fontSizeStep );
		
		fontSize = Mathf.Clamp( minFontSize + appliedFontSize * fontSizeStep, minFontSize, maxFontSize );
		
		string selectedFontName = fontName + "-" + fontSize;
		string fullFontName = (fontsFolder + "/" + fontName + "/" + selectedFontName);
		Font font = Resources.Load( fullFontName, typeof( Font ) ) as Font;
		
		fontDisplayName = selectedFontName;
		
		return font;
	}
	
	/// <summary>
	/// Formats seconds as minutes:seconds, with the seconds padded to two digits. For example, 125
	/// gives 2:05 and 600 gives 10:00.
	/// </summary>
	string GetTimeString( int timeRemaining ) {
		string _timeMinutes = (timeRemaining / 60).ToString();
		
		string _timeSeconds = (timeRemaining % 60).ToString();
		if ( _timeSeconds.Length == 1 ) _timeSeconds = "0" + _timeSeconds;
		
		return _timeMinutes + ":" + _timeSeconds;
	}
	
	/// <summary>
	/// Sets the check flag on every cratecheck found under gobje, so gobje must not be null.
	/// </summary>
	void CrateActivate(GameObject gobje, bool activbool)
	{
		cratecheck[] cratechildren = gobje.GetComponentsInChildren<cratecheck>() ;
		foreach (cratecheck cratecheckX in cratechildren) {
			cratecheckX.check = activbool ;
		}
	}
	
	
	
	
	/// <summary>
	/// Removes the three level clones if they exist. caractivate is hidden only along with a truck
	/// clone.
	/// </summary>
	public void DestroyLevelObjects () {
		if ( cloneTruck != null ) {
			Destroy(cloneTruck);
			if ( caractivate != null ) {
				caractivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
				caractivate.GetComponent<ZALREVIA_Collider>().enabled = false;
			}
		}
		
		if (cloneobje != null) {
			Destroy(cloneobje);
		}
		
		if ( clonefinish != null ) {
			Destroy(clonefinish);
		}
	}
	
	/// <summary>
	/// Runs in two phases. Up to the yield it leaves car mode, clears the old level and sets up the
	/// crane view: main camera off, car controls hidden, crane camera and button group on. After
	/// one second of scaled time it spawns the truck, container and finish, finds the new level's
	/// tagged objects, points the cameras at the truck and shows caractivate. WaitForSeconds counts
	/// scaled time, so the spawn waits while Time.timeScale is 0.
	/// </summary>
	System.Collections.IEnumerator FStep () {
		carmode = false;
		DestroyLevelObjects();
		
		//Mobile
		if ( mainCamera != null ) {
			mainCamera.GetComponent<Camera>().enabled = false;
		}
		if ( handbrake != null ) {
			// Each level starts with handbrakeON as the handbrake's default sprite name.
			// HandBrakeCheck looks for that name on the handbrake's renderer.
			handbrake.GetComponent<ZALREVIA_ChangeSpriteName>().DefaultSpriteName = "handbrakeON";
			handbrake.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
			handbrake.GetComponent<ZALREVIA_Collider>().enabled = false;
		}
		if ( CarButtonGroup != null ) {
			CarButtonGroup.SetActive(false);
		}
		
		if ( direksiyon != null ) {
			direksiyon.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
			direksiyon.GetComponent<ZALREVIA_Collider>().enabled = false;
		}
		
		if( cameraswitch != null ) {
			cameraswitch.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
			cameraswitch.GetComponent<ZALREVIA_Collider>().enabled = false;
		}
		
		if (craneactivate != null) {
			craneactivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
			craneactivate.GetComponent<ZALREVIA_Collider>().enabled = false;			
		}
		
		if ( vincCamera != null ) {
			vincCamera.enabled = true;
		}
		if ( CraneButtonGroup != null ) {
			CraneButtonGroup.SetActive(true);
		}
		
		yield return new WaitForSeconds(1.0f);
		cloneTruck = (GameObject) Instantiate(TruckPrefab, levelLogic.StartPozisyon.position, Quaternion.identity);
		// The container is spawned with containerspawn's rotation, while the truck uses no
		// rotation.
		cloneobje = (GameObject) Instantiate(levelLogic.ContPrefab, containerspawn.position, containerspawn.rotation);
		clonefinish =(GameObject) Instantiate(levelLogic.FinishPrefab, levelLogic.FinishPozisyon.position, levelLogic.FinishPozisyon.rotation);
		// The crate checks stay off while the container is still at the crane, until a full load
		// is confirmed.
		CrateActivate(cloneobje, false);
			
		// These lookups expect the spawned prefabs to carry the waypoint and Truck tags. If no
		// Truck is found, TruckCar keeps its previous reference.
		if (GameObject.FindWithTag("waypoint") != null) {
			yon = GameObject.FindWithTag("waypoint").transform;
		}
		if (GameObject.FindWithTag("Truck") != null) {
			TruckCar = GameObject.FindWithTag("Truck");
		}
		if ( TruckCar != null ) {
			if ( GameObject.FindWithTag("Dashboard") != null ) {
				 _dashboard = GameObject.FindWithTag("Dashboard").GetComponent<DashBoard>();
				_dashboard.speedoMeterDimension = 0f;
			}
		
			// Requires a MainCamera-tagged object with a CarCamerasController. SetCamera(0, ...)
			// hands it the truck's transform.
			CarCamerasController carCamerasController = GameObject.FindWithTag("MainCamera").GetComponent<CarCamerasController>();
			carCamerasController.SetCamera(0, TruckCar.transform, true);
			
			mapCamera.target = TruckCar.transform;
			// The map camera gets its new target but stays off until CarActive(true).
			mapCamera.camera.enabled = false;
			
			if ( GameObject.FindWithTag("solaynakamera") != null ) {
				Camera _solaynakamera = GameObject.FindWithTag("solaynakamera").GetComponent<Camera>();
				_solaynakamera.enabled = false;
			}
			if ( GameObject.FindWithTag("solayna") != null ) {
				GUITexture _solaynatexture = GameObject.FindWithTag("solayna").GetComponent<GUITexture> ();
				_solaynatexture.enabled = false;
			}
			
			if ( caractivate != null ) {
				caractivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = true;
				caractivate.GetComponent<ZALREVIA_Collider>().enabled = true;
			}
			
		}
	}
	
	/// <summary>
	/// Entry point for starting or restarting a level. It resets car mode and the two one-shot
	/// score flags, then launches FStep.
	/// </summary>
	public void FirstStep () {
		carmode = false;
		oyunbasladi = false;
		birkere_n1 = birkerebonus = true;
		// StartCoroutine runs FStep up to its first yield before returning. The teardown and the
		// switch to the crane camera happen at once, but the truck, container and finish only
		// appear a second later, and oyunbasladi is already true during that second. A level
		// started again within that second stops the earlier FStep, so only one truck spawns.
		StopAllCoroutines();
		StartCoroutine(FStep());
		oyunbasladi = true;
	}
	
	
	/// <summary>
	/// Switches the whole control set between truck (true) and crane (false). Cameras swap only
	/// when the target camera is currently off, so a repeated call changes nothing there. The car
	/// controls, the camera switch and the crane-return button follow bvalue, while caractivate and
	/// the crane button group take the opposite value. In car mode, DistanceCheck then overrides
	/// the crane-return button every frame, based on distance.
	/// </summary>
	void CarActive (bool bvalue) {
		mapCamera.camera.enabled = bvalue;
		
		//Cameras
		
		if ( bvalue == true ) {
			//Mobile
			carmode = true;
			// mainCamera and vincCamera are used here without null checks, so both must be
			// assigned before switching.
			if ( ! mainCamera.GetComponent<Camera>().enabled ) {
				mainCamera.GetComponent<Camera>().enabled = true;
				vincCamera.enabled = false;
			}
		} else {
			carmode = false;
			//Mobile
			if ( ! vincCamera.enabled ) {
				vincCamera.enabled = true;
				mainCamera.GetComponent<Camera>().enabled = false;
			}
		}
		
		if ( craneactivate != null ) {
			craneactivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = bvalue;
			craneactivate.GetComponent<ZALREVIA_Collider>().enabled = bvalue;
		}
		
		//Mobile
		if ( solayna != null && mainCamera.GetComponent<CarCamerasController>().hangikamera == 1 ) {
			solayna.enabled = bvalue;
		}
		
		if ( cameraswitch != null ) {
			cameraswitch.GetComponent<ZALREVIA_SpriteRenderer>().enabled = bvalue;
			cameraswitch.GetComponent<ZALREVIA_Collider>().enabled = bvalue;
		}
		
		if ( CarButtonGroup != null ) {
			CarButtonGroup.SetActive( bvalue );
		}
		
		if ( direksiyon != null ) {
			direksiyon.GetComponent<ZALREVIA_SpriteRenderer>().enabled = bvalue;
			direksiyon.GetComponent<ZALREVIA_Collider>().enabled = bvalue;
		}
		
		if ( handbrake != null ) {
			handbrake.GetComponent<ZALREVIA_SpriteRenderer>().enabled = bvalue;
			handbrake.GetComponent<ZALREVIA_Collider>().enabled = bvalue;
		}
		
		if ( caractivate != null ) {
			caractivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = !bvalue;
			caractivate.GetComponent<ZALREVIA_Collider>().enabled = !bvalue;
		}
		
		if ( CraneButtonGroup != null ) {
			CraneButtonGroup.SetActive(! bvalue);
		}
		
	}
	   
	/// <summary>
	/// Shows the crane-return button when the truck is within 25 units of cranepozisyon and hides
	/// it otherwise. At exactly 25 both tests pass and the second one wins, so the button is shown.
	/// </summary>
	void DistanceCheck () {
		if ( TruckCar != null ) {
			distance = Vector3.Distance (TruckCar.transform.position, cranepozisyon.position);
			
			if (distance >= 25.0f && craneactivate != null ) {
				craneactivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = false;
				craneactivate.GetComponent<ZALREVIA_Collider>().enabled = false;
			}
			
			if (distance <= 25.0f && craneactivate != null ) {
				craneactivate.GetComponent<ZALREVIA_SpriteRenderer>().enabled = true;
				craneactivate.GetComponent<ZALREVIA_Collider>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Awards the finish bonus once per level, when the truck is within 5 units of the finish with
	/// a full load. The &amp;&amp; tests run left to right, so KargoCheck's tag searches run only
	/// after the distance and flag tests pass.
	/// </summary>
	void BonusVerelimmi () {
		if ( TruckCar != null ) {
			float distance2 = Vector3.Distance (TruckCar.transform.position, levelLogic.FinishPozisyon.position);
			//If car near the finish line	
			if (distance2 <= 5.0f  && birkerebonus == true && this.KargoCheck() == levelLogic.KargoSayisi){
					UpdateScore(true);
				birkerebonus = false;
			}
		}
	}
	
	/// <summary>
	/// If gas or brake is pressed while the handbrake's sprite name is handbrakeON, the state moves
	/// to HandBrake, whose message in OnGUI stops time until OK. This runs only from LateUpdate in
	/// car mode.
	/// </summary>
	private void HandBrakeCheck () {
		if ( gaz.GetComponent<ZALREVIA_Collider>().Pressed || fren.GetComponent<ZALREVIA_Collider>().Pressed ) {
			if ( handbrake.GetComponent<ZALREVIA_SpriteRenderer>().SpriteName == "handbrakeON"  ) {
				levelLogic.State = GameState.HandBrake;
			}
		}
	}
	
	/// <summary>
	/// Counts crate-tagged objects whose pivot lies inside the world-space axis-aligned bounds of
	/// the tirkorsesi-tagged trailer's collider. With three crates, two of them resting on the
	/// trailer, it returns 2. Only the pivot is tested, so a crate hanging half over the edge still
	/// counts if its origin is inside. The tirkorsesi object must exist and must have a collider.
	/// </summary>
	public int KargoCheck () {
		int count = 0;
		Bounds trailerBounds;
		GameObject trailerObj = GameObject.FindGameObjectWithTag("tirkorsesi");
		trailerBounds = trailerObj.collider.bounds;
		
		foreach (GameObject cr in GameObject.FindGameObjectsWithTag("crate")) {
		    if (trailerBounds.Contains(cr.transform.position)) {
		        count++;
			}
		}
		Debug.Log(count);
		return count;
	}
	
	/// <summary>
	/// Pop-up shared by the KargoEksik, HandBrake and KargoReady states. It sets Time.timeScale to
	/// 0 on every call, draws the three lines in attentionwindow, and places an OK button from the
	/// window's position. Releasing OK restores time and returns to InProgress.
	/// </summary>
	void DisplayMsg (string _msg1,string _msg2,string _msg3) {
		Time.timeScale = 0;
		DisplayGameInactiveEffect();
		
		float scale = attentionwindow.TextureScale;
		
		attentionwindow.SetText("msg",_msg1);
		attentionwindow.SetText("msg2",_msg2);
		attentionwindow.SetText("msg3",_msg3);
			
		attentionwindow.DrawTexture();
		
		okButton.Align.Pattern = AlignPattern.BottomCenter;
		okButton.Align.OffsetX = attentionwindow.PositionOnScreen.x/scale - 250;
		okButton.Align.OffsetY = attentionwindow.PositionOnScreen.y/scale - 250;
		if ( okButton.DrawButton().Released ) {
			Time.timeScale = 1;
			levelLogic.State = GameState.InProgress;
		}
		
	}
	
	/// <summary>
	/// Runs on every OnGUI event while the state is KargoReady, until OK changes the state. The
	/// score is guarded by birkere_n1, which MyDrawIngameControls also uses, so a level gets the
	/// load award once by either path. CarActive is repeated, but its camera swap happens only on
	/// the first call.
	/// </summary>
	void YuklemeTamamOyunBaslasin () {
		DisplayMsg ("Congratulations!.. ","Containers loaded.","Let's Go...");
		CrateActivate(cloneobje, true);
		if (birkere_n1 == true) {
			UpdateScore(true);
			birkere_n1 = false;
		}
		CarActive(true);
	}
}
