// Stand-in for HandyControl: maps its XAML namespace to the stand-in's controls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]
