// Stand-in for the MaterialDesignThemes package, which no registry here serves: its data grid
// text column as a plain one under the package's XAML namespace.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class MaterialDataGridTextColumn : DataGridTextColumn
    {
    }
}
