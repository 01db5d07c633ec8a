/// <summary>
/// Enemy kinds and gun kinds; gun values are explicit integers 0 to 6.
/// </summary>
public enum ENEMY_TYPE
{
	ENEMY_SOLDIER
}


public enum GUN_TYPE
{
	M4A1 =0,
		SNIPER =1,
		AK47 =2,
		SNIPERHIDDEN=3,
		HKGUN = 4,
		M9GUN = 5,
		RocketLauncher = 6
}
