namespace Galleto
{
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class Helper
    {
        /// <summary>
        /// Adjust breadcrumb location coordinates to beform correct breadcrumb shape.
        /// </summary>
        /// <param name="path1">
        /// A <see cref="Label"/>, label path 1.
        /// </param>
        /// <param name="path1Del">
        /// A <see cref="Label"/>, label path 1 delimeter.
        /// </param>
        /// <param name="path2">
        /// A <see cref="Label"/>, label path 2.
        /// </param>
        /// <param name="path2Del">
        /// A <see cref="Label"/>, label path 2 delimeter.
        /// </param>
        /// <param name="path3">
        /// A <see cref="Label"/>, label path 3.
        /// </param>
        public static void BreadcrumbLocation(Label path1 = null, Label path1Del = null, Label path2 = null, Label path2Del = null, Label path3 = null)
        {
            if (path1 != null && path1Del != null)
            {
                path1Del.Location = new Point(path1.Location.X + path1.Width + 2, path1Del.Location.Y);
            }

            if (path2 != null)
            {
                path2.Location = new Point(path1Del.Location.X + path1Del.Width + 2, path2.Location.Y);
            }

            if (path2Del != null)
            {
                path2Del.Location = new Point(path2.Location.X + path2.Width + 2, path2Del.Location.Y);
            }

            if (path3 != null)
            {
                path3.Location = new Point(path2Del.Location.X + path2Del.Width + 2, path3.Location.Y);
            }
        }
    }
}
