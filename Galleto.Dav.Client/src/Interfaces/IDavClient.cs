/*
 * The common contract for the HTTP and WebDAV client classes. It covers connection tests and
 * folder search, folder name and colour, and listing, reading, uploading and deleting items.
 * Uploads return version tags and deletes take them.
 */
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galleto.Dav.Client.Interfaces
{
    public interface IDavClient
    {
        Task<DavFolderConnection> TestConnectionAsync();
        /// <summary>
        /// Search the DAV and returns a list of remote folders from it
        /// </summary>
        /// <param name="autoDiscover">Try the auto discovery</param>
        Task<List<DavFolder>> SearchRemoteFoldersAsync(Boolean autoDiscover = false);
        Task<String> GetFolderDisplaynameAsync();
        /// <summary>
        /// HttpClient returns the colour as an ARGB integer and falls back to a fixed value instead
        /// of null.
        /// </summary>
        Task<int?> GetFolderHexaColorAsync();
        Task SetFolderHexaColorAsync(int argb);
        Task<List<DavItem>> GetItemsAsync(EnumDavFolderType folderType, int daysToSyncInPast, int daysToSyncInFuture,
            Boolean includeUIDs = false);
        Task<String> GetItemContentAsync(Uri itemUrl);

        /// <summary>
        /// Upload an item on the DAV
        /// </summary>
        /// <param name="filePath">the item file path</param>
        /// <param name="itemUrl">The item url if exists or null to take the default one</param>
        /// <param name="filename">the default file name</param>
        /// <param name="isCreate">true if only for creation, false if update only and null if is undefined</param>
        /// <param name="etag">the etag of the item if isCreate is false</param>
        /// <returns>the etag of the uploaded item</returns>
        Task<String> UploadItemAsync(EnumDavFolderType folderType, string filePath, Uri itemUrl = null, String filename = null, Boolean? isCreate = null, String etag = null);
        Task DeleteItemAsync(Uri itemUrl, String etag);
    }
}
