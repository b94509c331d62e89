// Plain stand-in for Outlook's interop library (Microsoft.Office.Interop.Outlook): there is no
// Outlook here, so the default contacts folder is one XML file in the user's application-data
// folder ("Outlook stand-in/contacts.xml"). Items read from it can be imported, and an item that
// is added and saved is appended to it; a tester can also write the file by hand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts
    }

    public enum OlItemType
    {
        olContactItem
    }

    public interface _Application
    {
        NameSpace Session { get; }
    }

    public class ApplicationClass : _Application
    {
        readonly NameSpace session = new NameSpace();

        public NameSpace Session
        {
            get { return session; }
        }
    }

    public class NameSpace
    {
        internal NameSpace()
        {
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return new MAPIFolder();
        }
    }

    public class MAPIFolder
    {
        internal MAPIFolder()
        {
        }

        // Like Outlook's, every read gives the items as the folder holds them now.
        public Items Items
        {
            get { return new Items(ContactStore.Load()); }
        }
    }

    public class Items
    {
        readonly List<ContactItem> list;

        internal Items(List<ContactItem> list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return list.Count; }
        }

        // 1-based, as in Outlook.
        public object Item(int index)
        {
            return list[index - 1];
        }

        // The new item is written to the folder only by its Save().
        public object Add(OlItemType type)
        {
            return new ContactItem();
        }
    }

    public abstract class _ContactItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
        public string PersonalHomePage { get; set; }
        public string WebPage { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressCountry { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string JobTitle { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessHomePage { get; set; }

        // The item is appended to the folder file.
        public void Save()
        {
            List<ContactItem> list = ContactStore.Load();
            list.Add((ContactItem)this);
            ContactStore.Write(list);
        }
    }

    // XmlSerializer needs the public constructor; the program gets its items from Items.
    public class ContactItem : _ContactItem
    {
    }

    static class ContactStore
    {
        static readonly XmlSerializer serializer =
            new XmlSerializer(typeof(List<ContactItem>), new XmlRootAttribute("Contacts"));

        static string FilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Outlook stand-in", "contacts.xml");
            }
        }

        public static List<ContactItem> Load()
        {
            List<ContactItem> list = new List<ContactItem>();
            if (File.Exists(FilePath))
            {
                using (FileStream stream = File.OpenRead(FilePath))
                {
                    list = (List<ContactItem>)serializer.Deserialize(stream);
                }
            }
            return list;
        }

        public static void Write(List<ContactItem> list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Line breaks inside a value are kept as they are, \r included.
            settings.NewLineHandling = NewLineHandling.Entitize;
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            using (XmlWriter writer = XmlWriter.Create(FilePath, settings))
            {
                serializer.Serialize(writer, list, namespaces);
            }
        }
    }
}
