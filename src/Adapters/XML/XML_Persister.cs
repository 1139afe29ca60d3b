/*
 * Reads and writes persistable objects as XML files through Windows Forms open and save dialogs.
 * Saving creates a document that holds only an XML declaration, lets the object write itself into
 * it, and saves it to the chosen path. Loading parses the file and uses reflection to turn the
 * root element's name into a type. It creates an instance with the parameterless constructor, then
 * runs the constructor that takes the document and root element on that same instance. The public
 * Set helpers build attributes, elements and lists of child elements for the objects' own persist
 * code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using Spectrum;

namespace Spectrum.Adapters.XML
{
    //Utility class for serializing/deserializing persistable objects to/from XML files
    public static class XML_Persister
    {
        #region Open File Methods

        //Open a file at the default path
        public static object OpenFile()
        {
            // The default folder is the one holding the running executable.
            return OpenFile(Path.GetDirectoryName(Application.ExecutablePath));
        }

        //Open a file at the specified path
        public static object OpenFile(string InitialPath)
        {
            // Only the empty string falls back to the executable folder; a null path is passed to
            // the dialog as it is.
            if (InitialPath == "") InitialPath = Path.GetDirectoryName(Application.ExecutablePath);

            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.CheckFileExists = true;
            theDialog.CheckPathExists = true;
            theDialog.AddExtension = true;
            theDialog.InitialDirectory = InitialPath;
            theDialog.Filter = "Spectrum files (*.spm)|*.spm|XML files (*.xml)|*.xml|All files (*.*)|*.*";
            theDialog.FilterIndex = 0;
            theDialog.Multiselect = false;
            theDialog.RestoreDirectory = true;

            // A cancelled dialog gives null, so callers must check for null before using the
            // result.
            if (theDialog.ShowDialog() == DialogResult.OK)
                return DeserializeObject(theDialog.FileName);
            else
                return null;
        }

        #endregion

        #region Save File Methods
        //Save a file at the default path
        public static void SaveFile(IXMLpersistable persistableObject)
        {
            // With no path given, saving always goes through the save dialog.
            SaveAsFile("", persistableObject);
        }

        //Save a file at the specified path
        public static void SaveFile(string InitialPath, IXMLpersistable persistableObject)
        {
            // A non-empty path is written directly with no dialog, replacing any file already
            // there.
            if (InitialPath == "") SaveAsFile(InitialPath, persistableObject);
            else
            {
                if (persistableObject == null) return;

                SerializeObject(InitialPath, persistableObject);
            }
        }

        //Save the file, open the save dialog
        public static void SaveAsFile(IXMLpersistable persistableObject)
        {
            SaveAsFile("", persistableObject);
        }

        //Save the file, open the save dialog
        public static void SaveAsFile(string InitialPath, IXMLpersistable persistableObject)
        {
            if (InitialPath == "") InitialPath = Path.GetDirectoryName(Application.ExecutablePath);

            // A null object returns before any dialog is shown.
            if (persistableObject == null) return;
            SaveFileDialog theDialog = new SaveFileDialog();
            // Turning off the existence check lets the user type the name of a new file.
            theDialog.CheckFileExists = false;
            theDialog.CheckPathExists = true;
            theDialog.AddExtension = true;
            theDialog.InitialDirectory = InitialPath;
            theDialog.Filter = "Spectrum files (*.spm)|*.spm|XML files (*.xml)|*.xml|All files (*.*)|*.*";
            theDialog.FilterIndex = 0;
            theDialog.RestoreDirectory = true;
            if (theDialog.ShowDialog() == DialogResult.OK)
                SerializeObject(theDialog.FileName, persistableObject);
        }
        #endregion

        #region Serialize/Deserialize Methods
        //Serialize object
        private static void SerializeObject(string path, IXMLpersistable persistableObject)
        {
            //Prepare
            XmlDocument XmlDoc = SetXmlDocument();
            // The object is handed the new document and a null parent, and whatever it appends
            // becomes the file's content.
            persistableObject.XML_Persist(XmlDoc, null);

            //Save
            XmlDoc.Save(path);
        }

        //Deserialize object
        private static object DeserializeObject(string path)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);

            // The root element's name is the type to build, and the document and root node
            // become its constructor arguments.
            return BuildObject(xmlDoc.DocumentElement.Name, new object[] { xmlDoc, xmlDoc.DocumentElement });
        }
        #endregion

        #region Build Object Methods
        public static IXMLpersistable BuildObject(string stringType, object[] arguments)
        {
            // A name that Type.GetType cannot resolve gives null, and IsAssignableFrom(null) is
            // false, so an unknown root name also ends in the InvalidCastException.
            Type objectType = Type.GetType(stringType);
            if (!typeof(IXMLpersistable).IsAssignableFrom(objectType))
                throw new InvalidCastException("Type '" + stringType + "' does not implement IXMLpersistable.");
            // This needs a public parameterless constructor; InvokeConstructor then runs a second
            // constructor on this already-built object.
            IXMLpersistable o = (IXMLpersistable)Activator.CreateInstance(objectType);
            InvokeConstructor(o, arguments);

            return o;
        }

        private static void InvokeConstructor(object o, object[] arguments)
        {
            //Get types
            Type[] types;
            // Null arguments produce an empty type list, which selects the parameterless
            // constructor.
            if (arguments == null) types = new Type[0];
            else
            {
                types = new Type[arguments.Length];
                int i = 0;
                foreach (object argument in arguments)
                {
                    // For a loaded file the types are XmlDocument and XmlElement, so the target
                    // class needs a public constructor that accepts those two. A null entry in
                    // arguments would throw here.
                    types[i] = argument.GetType().UnderlyingSystemType;
                    i++;
                }
            }

            //Invoke constructor
            ConstructorInfo constructor = o.GetType().GetConstructor(types);
            // If no constructor matches, GetConstructor returns null and this call throws
            // NullReferenceException.
            constructor.Invoke(o, arguments);
        }
        #endregion

        #region Publics
        //Set Xml Document
        private static XmlDocument SetXmlDocument()
        {
            XmlDocument doc = new XmlDocument();

            XmlDeclaration tempNode = doc.CreateXmlDeclaration("1.0", "utf-8", "");
            // A fresh document has no root yet, so inserting before a null node appends the
            // declaration and it stays ahead of the root the object adds later.
            doc.InsertBefore(tempNode, doc.DocumentElement);

            return doc;
        }

        //Set Xml Attribute (string)
        public static XmlAttribute SetAttribute(XmlDocument doc, string name, string value)
        {
            XmlAttribute a;
            // The attribute is not attached to anything; the caller must add it to a node's
            // Attributes.
            a = doc.CreateAttribute(name);
            a.Value = value;
            
            return a;
        }

        //Set Xml Attribute (int)
        public static XmlAttribute SetAttribute(XmlDocument doc, string name, int value)
        {
            return SetAttribute(doc, name, value.ToString());
        }

        //Get Xml Attribute (string)
        public static string getAttribute(XmlNode node, string name)
        {
            // If the attribute is missing, GetNamedItem returns null and reading Value throws. The
            // same happens when the node has no attribute collection. Either way the empty string
            // is returned.
            string a = "";
            try { a = node.Attributes.GetNamedItem(name).Value; }
            catch (FormatException) { }
            // A node without that attribute gives the empty default too.
            catch (NullReferenceException) { }

            return a;
        }

        //Set Xml Element (string)
        public static XmlNode SetElement(XmlDocument doc, string name, string value)
        {
            XmlNode a;
            a = doc.CreateElement(name);
            // InnerText escapes markup characters, and the returned element is still unattached.
            a.InnerText = value;

            return a;
        }

        //Set Xml Element (int)
        public static XmlNode SetElement(XmlDocument doc, string name, int value)
        {
            return SetElement(doc, name, value.ToString());
        }

        //Set Xml Array (string)
        public static XmlNode SetArray(XmlDocument doc, string arrayName, string itemName, List<string> values)
        {
            // Values ["a","b"] with names "Items" and "Item" give
            // <Items><Item>a</Item><Item>b</Item></Items>, and an empty list gives an empty Items
            // element.
            XmlNode a = doc.CreateElement(arrayName);
            foreach (string value in values)
            {
                a.AppendChild(XML_Persister.SetElement(doc, itemName, value));
            }

            return a;
        }

        //Set Xml Array (int)
        public static XmlNode SetArray(XmlDocument doc, string arrayName, string itemName, List<int> values)
        {
            // Each int is turned into its decimal text and the string overload is reused, so [3,
            // 7] becomes two items holding "3" and "7".
            List<string> stringValues = new List<string>();
            foreach (int value in values)
            {
                stringValues.Add(value.ToString());
            }
            return SetArray(doc, arrayName, itemName, stringValues);
        }
        #endregion
    }
}
