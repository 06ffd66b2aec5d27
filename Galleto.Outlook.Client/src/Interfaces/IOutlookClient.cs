/*
 * Declares the Outlook side of a sync client, built on a Redemption RDOSession. It covers creating
 * a session, logging on to a MAPI profile and off, and listing profiles. It also covers finding,
 * listing and creating folders by folder type and name. Items can be imported, exported, deleted
 * and listed asynchronously, and their UIDs fixed.
 */
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;
using Redemption;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galleto.Outlook.Client.Interfaces
    {
    /// <summary>
    /// Each item operation names its folder twice, by an EnumDavFolderType and by an Outlook folder
    /// name, and single items are addressed by uid. ImportItemAsync's uid and nullable reminder
    /// flag default to null and false.
    /// </summary>
    public interface IOutlookClient
        {
        /// <summary>
        /// Exposes the underlying session so callers can work with RDO objects directly.
        /// </summary>
        RDOSession OutlookSession { get; }
        //------------------------------------------------------------------------
        void Logon(string mapiProfile);
        //------------------------------------------------------------------------
        void Logoff();
        //------------------------------------------------------------------------
        void CreateOutlookSession();
        //------------------------------------------------------------------------
        List<string> GetMapiProfiles();
        //------------------------------------------------------------------------
        RDOFolder GetFolder(EnumDavFolderType folderType, string folderName);
        //------------------------------------------------------------------------
        List<string> GetFolderNames(EnumDavFolderType folderType);
        //------------------------------------------------------------------------
        bool CreateFolder(string folderName, EnumDavFolderType folderType);
        //------------------------------------------------------------------------
        Task<DateTime> ImportItemAsync(string filePath, EnumDavFolderType folderType, string outlookFolder, string uid = null, bool? setReminder = false);
        //------------------------------------------------------------------------
        Task ExportItemAsync(string uid, EnumDavFolderType folderType, string outlookFolder, string path);
        //------------------------------------------------------------------------
        Task DeleteItemAsync(string uid, EnumDavFolderType folderType, string outlookFolder);
        //------------------------------------------------------------------------
        Task<List<OutlookItem>> GetFolderItemsAsync(EnumDavFolderType folderType, string outlookFolder, int daysToSyncInPast, int daysToSyncInFuture);
        //------------------------------------------------------------------------
        Task FixFolderItemUIDsAsync(EnumDavFolderType folderType, string outlookFolder);
        }
    }
