/*
 * Holds the game's user settings: card and window size, window position and state, the face-down
 * image, play options and draw count. The constructor fills defaults from the first screen's
 * working area. Load overwrites them from a key under HKEY_CURRENT_USER, and Save writes them
 * back; a value missing from the key keeps whatever the field held before Load. Both methods
 * swallow every exception, so a failure leaves settings partly loaded or partly saved without
 * notice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace solitaire
{
    //
    // class Settings
    // global game settings
    public class Settings
    {
        public int CardWidth;
        public int CardHeight;
        public int Width;
        public int Height;
        public bool Maximized;
        /// <summary>
        /// Null means no image is chosen. Save then deletes the stored value.
        /// </summary>
        public string FaceDownImage;
        public bool bEnforceRules;
        public bool bPeekMode;
        public bool bAutoAlign;
        /// <summary>
        /// Not set in the constructor, so it defaults to false.
        /// </summary>
        public bool bAutoFinish;
        public int DrawCount;
        public int x;
        public int y;
        public bool bViewStatus;


        public Settings()
        {
            CardWidth = 165;
            CardHeight = 255;

            // Centers a 1400x1000 window in the working area when it fits. Example: a 1920x1040
            // area at (0, 40) gives x = 260, y = 60.
            Rectangle r = Screen.AllScreens[0].WorkingArea; // main screen

            if (r.Width >= 1400 && r.Height >= 1000)
            {
                Width = 1400;
                Height = 1000;
                x = r.X + (r.Width - 1400) / 2;
                y = r.Y + (r.Height - 1000) / 2;
                Maximized = false;
            }
            else
            {
                // A zero size with Maximized set is used when the working area is smaller than
                // 1400 by 1000.
                Width = 0;
                Height = 0;
                x = y = 0;
                Maximized = true;
            }
            FaceDownImage = null;

            bEnforceRules = true;
            bPeekMode = true;
            bAutoAlign = true;
            DrawCount = 3;
            bViewStatus = true;
        }
        public void Load()
        {
            try
            {
                // Opened read-only. A missing key leaves every default in place.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(
                    "Software\\Telmevio\\Solitaire",
                    false);
                if (key != null)
                {
                    // Integers come back as the DWORD values Save wrote and are cast straight to
                    // int. A value of another type throws, which ends loading there and keeps the
                    // fields already read.
                    CardWidth   = (int)key.GetValue("CardWidth", CardWidth);
                    CardHeight  = (int)key.GetValue("CardHeight", CardHeight);
                    Width       = (int)key.GetValue("Width", Width);
                    Height      = (int)key.GetValue("Height", Height);
                    // Booleans are stored as the text of bool.ToString, so a value is true only
                    // when it equals "True". The default is passed as text to match.
                    Maximized   = (string)key.GetValue("Maximized", Maximized.ToString()) == true.ToString();
                    FaceDownImage = (string)key.GetValue("FaceDownImage", FaceDownImage);
                    bEnforceRules = (string)key.GetValue("EnforceRules", bEnforceRules.ToString()) == true.ToString();
                    bPeekMode = (string)key.GetValue("PeekMode", bPeekMode.ToString()) == true.ToString();
                    bAutoAlign = (string)key.GetValue("AutoAlign", bAutoAlign.ToString()) == true.ToString();
                    bAutoFinish = (string)key.GetValue("AutoFinish", bAutoFinish.ToString()) == true.ToString();
                    DrawCount  = (int)key.GetValue("DrawCount", DrawCount);
                    x = (int)key.GetValue("x", x);
                    y = (int)key.GetValue("y", y);
                    bViewStatus = (string)key.GetValue("ViewStatus", bViewStatus.ToString()) == true.ToString();
                    key.Close();
                }
            }
            catch (Exception)
            { }
        }
        public void Save()
        {
            try
            {    
                // Creates the key if it is missing and opens it writable.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(
                    "Software\\Telmevio\\Solitaire");
                if (key != null)
                {
                    // SetValue stores ints as DWORD values and bools as their string text, the
                    // forms Load expects.
                    key.SetValue("CardWidth",       CardWidth);
                    key.SetValue("CardHeight",      CardHeight);
                    key.SetValue("Width",           Width);
                    key.SetValue("Height",          Height);
                    key.SetValue("Maximized",       Maximized);
                    // Deleting the value, with no error if it is absent, makes a later Load keep
                    // its null default.
                    if (FaceDownImage != null)
                        key.SetValue("FaceDownImage",   FaceDownImage);
                    else
                        key.DeleteValue("FaceDownImage", false);
                    key.SetValue("EnforceRules",    bEnforceRules);
                    key.SetValue("PeekMode",        bPeekMode);
                    key.SetValue("AutoAlign",       bAutoAlign);
                    key.SetValue("AutoFinish",      bAutoFinish);
                    key.SetValue("DrawCount",       DrawCount);
                    key.SetValue("x",               x);
                    key.SetValue("y",               y);
                    key.SetValue("ViewStatus",      bViewStatus);
                    key.Close();
                }
            }
            catch (Exception)
            { }
        }
    }
}
