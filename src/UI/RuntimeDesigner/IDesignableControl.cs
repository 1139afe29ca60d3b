namespace Spectrum.UI.RuntimeDesigner
{
	/// <summary>
	/// Marks a control that DesignerForm gives a SelectionOverlay while designing.
	/// </summary>
	public interface IDesignableControl
	{
	}
}
