/*
 * When the pointer leaves the release shot-count control, this reads the release mode from the
 * current image's file name and adjusts the top value. For ReleaseL or ReleaseH the value is
 * raised to at least 2. For ReleaseSelfTimer an empty value is reset to 0.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.IO;

   public partial class VMBellerioManager
    {
        private void ReleaseNoOfShots_MouseLeave(object obj)
        {
            // For example, a path ending in ReleaseH_Black.png yields ReleaseH. A null
            // ReleaseImage converts to an empty string, which falls into the default branch.
            string strName = Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
            strName = strName.Replace("_Black","");
            switch (strName)
            {
                case "ReleaseL":
                case "ReleaseH":
                    // A value of 0 or 1 becomes 2, and a value of 2 or more is left as it is.
                    if (Release_TopValue < 2)
                    {
                        Release_TopValue = 2;
                    }
                    break;
                default:
                     if (ReleaseImage != null)
                    {
                        if (strName == "ReleaseSelfTimer")
                        {
                            if (string.IsNullOrEmpty(Convert.ToString(Release_TopValue)))
                            {
                                Release_TopValue = 0;
                            }
                        }
                    }
                    break;
            }
        }
    }
}
