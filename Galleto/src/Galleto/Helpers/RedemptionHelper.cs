/*
 * Derives a string identifier for an item reached through Redemption. Calendar items prefer their
 * global appointment ID. Any other item, or an appointment whose ID is empty or unreadable, falls
 * back to the entry ID. When the entry ID is empty too, a random GUID is returned, and a null item
 * yields an empty string.
 */
using System;
using Galleto.Enums;
using Redemption;

namespace Galleto.Helpers
{
    public static class RedemptionHelper
    {
        public static string GetOutlookItemUID(dynamic localItem, ItemType itemType)
        {
            var outlookItemUid = string.Empty;

            if (localItem != null)
            {
                if (itemType == ItemType.Calendar)
                {
                    var localAppointment = localItem as RDOAppointmentItem;

                    // Any exception from reading the global ID is swallowed, so the entry-ID
                    // fallback below still runs.
                    try
                    {
                        if (localAppointment != null && !string.IsNullOrEmpty(localAppointment.GlobalAppointmentID))
                        {
                            outlookItemUid = localAppointment.GlobalAppointmentID;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (string.IsNullOrEmpty(outlookItemUid))
                {
                    // A new GUID differs on every call, so an item without an entry ID gets a
                    // different identifier each time.
                    if (string.IsNullOrEmpty(localItem.EntryID))
                        outlookItemUid = Guid.NewGuid().ToString();
                    else
                        outlookItemUid = localItem.EntryID;
                }
            }

            return outlookItemUid;
        }
    }
}
