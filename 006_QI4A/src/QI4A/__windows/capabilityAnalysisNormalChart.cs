using System.Windows.Controls;

namespace QI4A
{
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
    }
}
