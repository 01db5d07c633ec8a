/*
 * Cycles the player through the guns a level allows. Start maps each gun type to its scene object,
 * copies the level's index-to-type list from GameControllerScript into Guns and GunsObjects, then
 * switches on the first gun, its HUD image and a full magazine. Each tap on the gun selection
 * button while play is running hides the current gun, advances the index with wraparound,
 * activates the next gun, swaps the HUD images and refills its magazine. Constants.CurrentGunType
 * is the shared state that other scripts, such as the reload text, read to know which gun is out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunSelectionScript : MonoBehaviour {
	
	public Camera HudCamera;
	RaycastHit hit;
	Ray ray;
	/// <summary>
	/// This array is sized in the Inspector. Start writes Guns[i] for each level index, so it needs
	/// at least as many slots as the level has guns.
	/// </summary>
	public GUN_TYPE[] Guns;
	
	/// <summary>
	/// Scene objects in the same order as Guns; currentindex indexes both.
	/// </summary>
	List<GameObject> GunsObjects;
	public GameObject GunDictionaryIndex;
	
	GUN_TYPE CurrGunType;
	public GameObject SniperGun;
	public GameObject M4A1Gun;
	public GameObject AK47Gun;
	public GameObject HKGun;
	public GameObject M9Gun;
	public GameObject RocketLauncher;
	public GameObject ZoomButton;
	
	public GameObject AK47Image;
	public GameObject HKImage;
	public GameObject M4A1Image;
	public GameObject SniperImage;
	public GameObject M9Image;
	public GameObject ZoomLayer;
	public GameObject RocketLauncherImage;
	
	
	public GUN_TYPE DefaultGun;
	
	public GameObject SelectedGun;
		/// <summary>
		/// Last valid index into GunsObjects. A tap past it wraps back to InitialIndex.
		/// </summary>
		public int maxcurrentindex;
	public int currentindex;
	public int InitialIndex;
	
	 public Dictionary<int,GUN_TYPE> SelectionOfCurrentLevelGuns;
	
	 public Dictionary<GUN_TYPE,GameObject> ChangeGuns;
	
	// Use this for initialization
	void Start () {
		
		ZoomButton.SetActive(true);
		
		GunsObjects = new List<GameObject>();
		
		currentindex=0;
		
		InitialIndex=0;
		SelectionOfCurrentLevelGuns= new Dictionary<int, GUN_TYPE>();
		ChangeGuns=new Dictionary<GUN_TYPE, GameObject>();
		// Only these six types have objects. A level gun of any other type makes the ChangeGuns
		// lookup below throw.
		ChangeGuns.Add(GUN_TYPE.M9GUN,M9Gun);
		ChangeGuns.Add(GUN_TYPE.AK47,AK47Gun);
		ChangeGuns.Add(GUN_TYPE.RocketLauncher,RocketLauncher);
		ChangeGuns.Add(GUN_TYPE.HKGUN,HKGun);
		ChangeGuns.Add(GUN_TYPE.M4A1,M4A1Gun);
		ChangeGuns.Add(GUN_TYPE.SNIPER,SniperGun);
		
		
		
		SelectionOfCurrentLevelGuns= GameObject.Find("GameController").GetComponent<GameControllerScript>().CurrentLevelGuns;
		Debug.Log("SelectionOfCurrentLevelGuns  ? "+SelectionOfCurrentLevelGuns.Count);
		// Keys are read as 0 to Count-1, so a key outside that range is not copied.
		for(int i=0; i<SelectionOfCurrentLevelGuns.Count;i++)
		{
			
			
			if(SelectionOfCurrentLevelGuns.ContainsKey(i))
			{
				Guns[i]=SelectionOfCurrentLevelGuns[i];
				Debug.Log("Gun Dictionary Index"+Guns[i]);
				GunDictionaryIndex =ChangeGuns[Guns[i]] ;
				Debug.Log("Gun Dictionary Index"+GunDictionaryIndex);
				if(GunDictionaryIndex == null)
				Debug.Log("NUILL");
				GunsObjects.Add(GunDictionaryIndex);
				
			}
		}
		 // Starts at the level's first gun, so every gun the level holds, bought ones too, is
		 // reached by cycling.
		 currentindex=0;
		CurrGunType=Guns[currentindex];
		InitialIndex=currentindex;
		maxcurrentindex=GunsObjects.Count-1;
		
		
		
		// The level must list at least one gun, or indexing GunsObjects here throws.
		SelectedGun=GunsObjects[currentindex];
		SelectedGun.SetActive(true);
		
		
		
		// Each branch refills the starting gun to a full magazine. The gun object was activated
		// above, which GameObject.Find needs in order to locate it by name.
		if(CurrGunType== GUN_TYPE.M9GUN )
		{
				Constants.CurrentGunType = CurrGunType;
				M9Image.SetActive(true);
			
		
			(GameObject.Find("M9Pistol")).GetComponent<GunFireScriptM9>().Reload=Constants.M9GunReload;
		}
	
		else if(CurrGunType== GUN_TYPE.AK47 )
		{
			Constants.CurrentGunType = CurrGunType;
			AK47Image.SetActive(true);
			
		
			(GameObject.Find("AK47Gun")).GetComponent<GunFireScriptAK47>().Reload=Constants.AK47GunReload;
		
		}
		
		else if(CurrGunType==GUN_TYPE.HKGUN)
		{
			Constants.CurrentGunType = CurrGunType;
			HKImage.SetActive(true);
			
		
			(GameObject.Find("HKGun")).GetComponent<GunFireScriptHK>().Reload=Constants.HKGunReload;
		}
		
		else if(CurrGunType==GUN_TYPE.M4A1)
		{
			Constants.CurrentGunType = CurrGunType;
			M4A1Image.SetActive(true);
			
		
			(GameObject.Find("M4A1Gun")).GetComponent<GunFireScriptM4A1>().Reload=Constants.M4GunReload;
		}
		
		else if(CurrGunType == GUN_TYPE.SNIPER)
		{
			Constants.CurrentGunType = CurrGunType;
			SniperImage.SetActive(true);
			
			(GameObject.Find("SniperGun")).GetComponent<GunFireScriptSniper>().Reload=Constants.SniperGunReload;
		}
		
		// The rocket launcher only gets its image; its rounds are not refilled here.
		if(CurrGunType==GUN_TYPE.RocketLauncher)
		{
			
			
			Constants.CurrentGunType = CurrGunType;
			RocketLauncherImage.SetActive(true);
			
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(Input.GetMouseButtonDown(0))
		{
			if(!(Constants.IsLevelCompleted)&& !(Constants.isGamePaused) && !(Constants.isGameOver))
			{
				
				// The ray starts from the HUD camera, so the tap is matched against on-screen
				// controls rather than through the world camera.
				ray = HudCamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					
					if(hit.collider.tag=="GunSelectionButton")
					{
						// A switch resets the zoom button's zoom value to 60, whatever the
						// previous gun had.
						ZoomButton.GetComponent<ZoomButtonScript>().zoom=60;
					    SelectedGun.SetActive(false);
						// Putting the gun away stops its TimeReset, so a head shot's slow motion ends here.
						Time.timeScale = 1f;
						Constants.isGameSlow = false;
						currentindex++;
						// Wraparound example: with three guns maxcurrentindex is 2, so a tap at
						// index 2 makes 3 and returns to InitialIndex 0.
						if(currentindex>maxcurrentindex)
						{
							currentindex=InitialIndex;
						}
						
						
						SelectedGun=GunsObjects[currentindex];
						CurrGunType=Guns[currentindex];
						
						// Whatever Guns holds at this index, the sniper object is always treated
						// as SNIPER.
						if(SelectedGun==SniperGun)
						CurrGunType=GUN_TYPE.SNIPER;
						
						Debug.Log("Current index"+currentindex);
						
						Constants.CurrentGunType = CurrGunType ;
						
						
						Debug.Log("Constants.CurrentGunType     "+Constants.CurrentGunType);
						
						// The gun is activated before the refills below because GameObject.Find
						// cannot see an inactive gun. Activation also runs the gun's OnEnable.
						SelectedGun.SetActive(true);
						
						if(Constants.CurrentGunType== GUN_TYPE.M9GUN )
						{
							AK47Image.SetActive(false);
							SniperImage.SetActive(false);
							M4A1Image.SetActive(false);
							HKImage.SetActive(false);
							M9Image.SetActive(true);
							RocketLauncherImage.SetActive(false);
						
							(GameObject.Find("M9Pistol")).GetComponent<GunFireScriptM9>().Reload=Constants.M9GunReload;
						}
						
						// This chain is separate from the M9 check above. Each branch shows one
						// HUD image, hides the rest and refills that gun, so switching to any of
						// these five guns restores its full magazine.
						if(Constants.CurrentGunType== GUN_TYPE.AK47 )
						{
							AK47Image.SetActive(true);
							SniperImage.SetActive(false);
							M4A1Image.SetActive(false);
							HKImage.SetActive(false);
							M9Image.SetActive(false);
							RocketLauncherImage.SetActive(false);
						
							(GameObject.Find("AK47Gun")).GetComponent<GunFireScriptAK47>().Reload=Constants.AK47GunReload;
						
						}
						
						else if(Constants.CurrentGunType==GUN_TYPE.HKGUN)
						{
							
							AK47Image.SetActive(false);
							SniperImage.SetActive(false);
							M4A1Image.SetActive(false);
							HKImage.SetActive(true);
							M9Image.SetActive(false);
							RocketLauncherImage.SetActive(false);
							
						
							(GameObject.Find("HKGun")).GetComponent<GunFireScriptHK>().Reload=Constants.HKGunReload;
						}
						
						else if(Constants.CurrentGunType==GUN_TYPE.M4A1)
						{
							// Only the M4A1 branch also hides ZoomLayer.
							ZoomLayer.SetActive(false);
							AK47Image.SetActive(false);
							SniperImage.SetActive(false);
							M4A1Image.SetActive(true);
							HKImage.SetActive(false);
							M9Image.SetActive(false);
							RocketLauncherImage.SetActive(false);
							
						
							(GameObject.Find("M4A1Gun")).GetComponent<GunFireScriptM4A1>().Reload=Constants.M4GunReload;
						}
						else if(Constants.CurrentGunType==GUN_TYPE.SNIPER)
						{
							
							AK47Image.SetActive(false);
							SniperImage.SetActive(true);
							M4A1Image.SetActive(false);
							HKImage.SetActive(false);
							M9Image.SetActive(false);
							RocketLauncherImage.SetActive(false);
							
						
							(GameObject.Find("SniperGun")).GetComponent<GunFireScriptSniper>().Reload=Constants.SniperGunReload;
							
							
						}
						
						if(Constants.CurrentGunType==GUN_TYPE.RocketLauncher)
						{
							
							AK47Image.SetActive(false);
							SniperImage.SetActive(false);
							M4A1Image.SetActive(false);
							HKImage.SetActive(false);
							M9Image.SetActive(false);
							RocketLauncherImage.SetActive(true);
							
							
						}
					
						
					}
					
					
				}
				
			}
			
			
			
			
			
		}
		
		
	}
}
