namespace pridevia.CustomControls
{
	/// <summary>
	/// Summary description for DrawMode.
	/// </summary>
	public enum DrawMode
	{
		BottomUp = 0x1,
		TopBottom = 0x2
	}
}
