// Stand-in for the XCoolForm WinForms library: XmlThemeLoader reads a theme file's colours
// (border, title bar, title bar caption, status bar) and applies them to ThemeForm.
// Theme file: <XCoolFormTheme><Border Color=".."/><TitleBar StartColor=".." EndColor=".."
// CaptionColor=".."/><StatusBar StartColor=".." EndColor=".." ForeColor=".."/></XCoolFormTheme>,
// colours in HTML notation (#RRGGBB or a colour name); an absent element or attribute keeps
// the form's current colour.
using System.Drawing;
using System.Xml;

namespace XCoolForm
{
    public class XmlThemeLoader
    {
        public XCoolForm ThemeForm { get; set; }

        public void ApplyTheme(string pThemeFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(pThemeFile);
            XmlElement root = document.DocumentElement;
            ThemeForm.BorderColor = ReadColor(root, "Border", "Color", ThemeForm.BorderColor);
            XTitleBar titleBar = ThemeForm.TitleBar;
            titleBar.TitleBarStartColor = ReadColor(root, "TitleBar", "StartColor", titleBar.TitleBarStartColor);
            titleBar.TitleBarEndColor = ReadColor(root, "TitleBar", "EndColor", titleBar.TitleBarEndColor);
            titleBar.TitleBarCaptionColor = ReadColor(root, "TitleBar", "CaptionColor", titleBar.TitleBarCaptionColor);
            XStatusBar statusBar = ThemeForm.StatusBar;
            statusBar.BarStartColor = ReadColor(root, "StatusBar", "StartColor", statusBar.BarStartColor);
            statusBar.BarEndColor = ReadColor(root, "StatusBar", "EndColor", statusBar.BarEndColor);
            statusBar.BarForeColor = ReadColor(root, "StatusBar", "ForeColor", statusBar.BarForeColor);
            ThemeForm.Invalidate();
        }

        private static Color ReadColor(XmlElement pRoot, string pElement, string pAttribute, Color pDefault)
        {
            XmlElement element = pRoot[pElement];
            if (element == null || !element.HasAttribute(pAttribute))
                return pDefault;
            return ColorTranslator.FromHtml(element.GetAttribute(pAttribute));
        }
    }
}
