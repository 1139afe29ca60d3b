using System.Xml;

namespace Spectrum.Adapters.XML
{
	/// <summary>
	/// Summary description for IXMLpersistable.
	/// </summary>
	public interface IXMLpersistable
	{
		void XML_Persist(XmlDocument doc, XmlNode parent);
	}
}
