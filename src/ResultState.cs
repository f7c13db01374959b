/// <summary>
/// How a level ended.
/// </summary>
public enum ResultState
{
	KargoDustu,
	SureBitti,
	LevelBasarili
}
