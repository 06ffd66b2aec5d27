// Stand-in for Outlook's store behind the Redemption (RDO) library, which no registry serves and
// which needs Outlook itself: session, MAPI profiles and stores. The store lives in a folder on disk,
// named by the environment variable GALLETO_OUTLOOK_STORE (default ~/.galleto-outlook): each
// subfolder is a profile ("Outlook" is made when there is none), each profile holds one store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Redemption
{
    public class RDOSessionClass : RDOSession
    {
        private string profileFolder;

        public bool LoggedOn
        {
            get { return profileFolder != null; }
        }

        public bool MAPITimeoutShort { get; set; }

        public RDOProfiles Profiles
        {
            get { return new RDOProfilesClass(); }
        }

        public RDOStores Stores
        {
            get
            {
                if (profileFolder == null) throw new COMException("MAPI_E_NOT_INITIALIZED: the session is not logged on", unchecked((int)0x80040605));
                return new RDOStoresClass(new RDOStoreClass(profileFolder));
            }
        }

        // An empty or omitted profile name logs on to the default profile
        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMail = null)
        {
            // Only the profile name is used: Password, ShowDialog and the other arguments are
            // ignored, so no logon dialog ever appears, whereas Redemption passes them on to
            // MAPI's logon.
            RDOProfilesClass profiles = new RDOProfilesClass();
            string name = ProfileName as string;
            if (string.IsNullOrEmpty(name)) name = profiles.DefaultProfileName;
            if (!profiles.Names.Contains(name)) throw new COMException("MAPI_E_NOT_FOUND: profile " + name + " not found", unchecked((int)0x8004010F));
            profileFolder = Path.Combine(RDOProfilesClass.StoreRoot, name);
        }

        public void Logoff()
        {
            profileFolder = null;
        }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            return Stores.DefaultStore.GetDefaultFolder(FolderType);
        }
    }

    public class RDOProfilesClass : RDOProfiles
    {
        internal static string StoreRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("GALLETO_OUTLOOK_STORE");
                return string.IsNullOrEmpty(root) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galleto-outlook") : root;
            }
        }

        internal List<string> Names
        {
            get
            {
                if (!Directory.Exists(StoreRoot) || Directory.GetDirectories(StoreRoot).Length == 0) Directory.CreateDirectory(Path.Combine(StoreRoot, "Outlook"));
                return Directory.GetDirectories(StoreRoot).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
            }
        }

        public int Count
        {
            get { return Names.Count; }
        }

        // 1-based, as MAPI collections are
        public string Item(object Index)
        {
            return Names[Convert.ToInt32(Index) - 1];
        }

        public string DefaultProfileName
        {
            // This is the first profile name in ordinal order, not the profile that MAPI marks as
            // the default.
            get { return Names[0]; }
        }
    }

    public class RDOStoresClass : RDOStores
    {
        private readonly RDOStore store;

        public RDOStoresClass(RDOStore store)
        {
            this.store = store;
        }

        public RDOStore DefaultStore
        {
            get { return store; }
        }

        public RDOStore UnwrapStore(RDOStore Store)
        {
            return Store;
        }
    }

    public class RDOStoreClass : RDOStore
    {
        private readonly string folder;

        public RDOStoreClass(string folder)
        {
            this.folder = folder;
        }

        // The default folders are the store's subfolders Calendar, Contacts and Tasks
        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            string path = Path.Combine(folder, FolderType.ToString().Substring("olFolder".Length));
            Directory.CreateDirectory(path);
            return new RDOFolderClass(path);
        }

        public RDOFolder GetFolderFromID(string EntryID, object Flags = null)
        {
            string path = Directory.EnumerateDirectories(folder, "*", SearchOption.AllDirectories).FirstOrDefault(d => Path.GetFileName(d) == EntryID);
            if (path == null) throw new COMException("MAPI_E_NOT_FOUND: no folder with EntryID " + EntryID, unchecked((int)0x8004010F));
            return new RDOFolderClass(path);
        }
    }
}
