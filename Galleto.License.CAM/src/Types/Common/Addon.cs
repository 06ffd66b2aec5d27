/*
 * Holds one add-on product with its title, date range and active flag. None of its properties
 * carries RequestDataNode or RequestObjectNode, so SerializationHelper's request filling would
 * write none of them. Both dates are non-nullable and stay at DateTime.MinValue unless set.
 */
using System;
using Galleto.License.CAM.Attributes;

namespace Galleto.License.CAM.Types.Common
{
    public class Addon
    {
		private string productIdentifier;
		private string productTitle;
		private DateTime fromDate;
		private DateTime toDate;
		private bool isActive;

		public string ProductIdentifier
        {
            get { return productIdentifier; }
            set { productIdentifier = value; }
        }

		public string ProductTitle
        {
            get { return productTitle; }
            set { productTitle = value; }
        }

		public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

		public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

		public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

	}
}
