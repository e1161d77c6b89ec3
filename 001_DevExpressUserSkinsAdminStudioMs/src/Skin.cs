/*
 * Exposes a fixed pair of skin name strings through one read-only property.
 */
namespace DevExpress.UserSkins.AdminStudio.MsixEditor
{
    public class Skin
    {
        public Skin()
        {
        }
        
        public string[] SkinInfo1
        {
            get
            {
                // Each read builds a fresh array, so one caller's edits never reach another.
                return new string[2] { "My Office 2019 Colorful", "my office 2019 colorful." };
            }
        }
    }
}
