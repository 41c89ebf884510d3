/*
 * Turns a 32-bit VBA-style colour value into a "#RRGGBB" hex string. Values whose top byte is 0x80
 * are read as an index into the Windows system colours and resolved through SystemColors at call
 * time. Any other value is read as a colour with red in the low byte, and its top byte is dropped.
 */
using System;
using System.Drawing;

namespace ValsaTia.Model.FormDataModel
{
    /*https://msdn.microsoft.com/ko-kr/library/office/gg278578(v=office.15).aspx 
        참조 : VBA에 색상을 입력할 때는 반드시 "&H00FFFFFF&" 형태처럼 함수처럼 해야합니다. 
                설명페이지는 여기로 이동 : (https://msdn.microsoft.com/ko-kr/library/office/gg278590(v=office.15).aspx)*/
    public class ColorConvert
    {
        /// <summary>
        /// Formats the value as eight upper-case hex digits first, so the branch test and the byte
        /// slices below work on fixed positions.
        /// </summary>
        public static string Int32ToHexString(int value)
        {
            string changeColorStr = "#";
            string changeColor = "";

            changeColor = value.ToString("X8");

            // A leading "80" means bit 31 is set and bits 24 to 30 are clear, so the value lies
            // between 0x80000000 and 0x80FFFFFF.
            if (changeColor.StartsWith("80"))
            {
                Color retColor = new Color();
                // Subtracting Int32.MinValue strips bit 31. For example, 0x80000005, stored as
                // -2147483643, gives 5, which selects SystemColors.Window.
                switch (value- Int32.MinValue)
                {
                    case 0:
                        retColor = SystemColors.ScrollBar;
                        break;
                    case 1:
                        retColor = SystemColors.Desktop;
                        break;
                    case 2:
                        retColor = SystemColors.ActiveCaption;
                        break;
                    case 3:
                        retColor = SystemColors.InactiveCaption;
                        break;
                    case 4:
                        retColor = SystemColors.MenuBar;
                        break;
                    case 5:
                        retColor = SystemColors.Window;
                        break;
                    case 6:
                        retColor = SystemColors.WindowFrame;
                        break;
                    case 7:
                        retColor = SystemColors.MenuText;
                        break;
                    case 8:
                        retColor = SystemColors.WindowText;
                        break;
                    case 9:
                        retColor = SystemColors.ActiveCaptionText;
                        break;
                    case 10:
                        retColor = SystemColors.ActiveBorder;
                        break;
                    case 11:
                        retColor = SystemColors.InactiveBorder;
                        break;
                    case 12:
                        retColor = SystemColors.AppWorkspace;
                        break;
                    case 13:
                        retColor = SystemColors.Highlight;
                        break;
                    case 14:
                        retColor = SystemColors.HighlightText;
                        break;
                    case 15:
                        retColor = SystemColors.ButtonFace;
                        break;
                    case 16:
                        retColor = SystemColors.ButtonShadow;
                        break;
                    case 17:
                        retColor = SystemColors.GrayText;
                        break;
                    case 18:
                        retColor = SystemColors.ControlText;
                        break;
                    case 19:
                        retColor = SystemColors.InactiveCaptionText;
                        break;
                    case 20:
                        retColor = SystemColors.ControlLightLight;
                        break;
                    case 21:
                        retColor = SystemColors.ControlDarkDark;
                        break;
                    case 22:
                        retColor = SystemColors.ControlLight;
                        break;
                    case 23:
                        retColor = SystemColors.InfoText;
                        break;
                    case 24:
                        retColor = SystemColors.Info;
                        break;
                    // Indices above 24 leave retColor as default(Color), whose channels are all
                    // zero, giving "#000000".
                    default:
                        break;
                }

                // SystemColors reflects the current desktop settings, so the same index can give
                // different strings on different machines or after a theme change.
                byte b = retColor.B;
                byte g = retColor.G;
                byte r = retColor.R;

                changeColorStr += $"{r.ToString("X2")}{g.ToString("X2")}{b.ToString("X2")}";
            }
            else
            {
                // Bytes are taken in reverse order because the value stores blue, green and red
                // from high to low. For example, 0x00FF8040 gives "00FF8040", so red is "40",
                // green "80", blue "FF", and the result is "#4080FF".
                string redColor = changeColor.Substring(6, 2);
                string greenColor = changeColor.Substring(4, 2);
                string blueColor = changeColor.Substring(2, 2);

                // The two leading digits are never used, so any top byte other than 0x80,
                // including 0xFF, is discarded.
                changeColorStr += $"{redColor}{greenColor}{blueColor}";
            }

            return changeColorStr;
        }

        public static string HexStringToInt32(string hexString)
        {
            return hexString;
        }
    }
}
