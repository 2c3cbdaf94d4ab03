/// <summary>
/// The two shake modes: moving up and down, or waggling.
/// </summary>
enum ShakeState
{
	UpDown,
	Waggle
}
