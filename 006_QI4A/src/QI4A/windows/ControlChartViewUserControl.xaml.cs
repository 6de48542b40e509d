/*
 * Builds a WPF user control that shows one or two OxyPlot control charts from precomputed
 * ResultControlChartLineSeries results and, for most callers, a Korean sentence naming which rule
 * options were violated. The constructor fixes the call order. It reads the characteristic item
 * from configuration, collapses the lower grid for single-chart types, sets the header title, then
 * fills the upper plot from resultA and the lower plot from resultB. The plot setters store each
 * result's point lists and per-point option messages in the public upper and lower properties.
 * setChartResults then reads those message dictionaries through printOptionAll and printOption to
 * list violated option numbers in ascending order. The lower plot can copy the upper plot's x-axis
 * range, so the upper plot must be set first.
 */
using Newtonsoft.Json;
using OxyPlot;
using QI4A.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QI4A
{
  public partial class ControlChartViewUserControl : UserControl
  {
    /// <summary>
    /// Used only in printOption, to report a chart type that maps to no result series.
    /// </summary>
    private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Format for the UCL, CL and LCL legend labels: up to four decimals with trailing zeros
    /// dropped, so 12.345678 shows as 12.3457 and 3.0 as 3.
    /// </summary>
    private const string tmpUclLclMeanFormat = "0.####";

    /// <summary>
    /// Resolved when the control is constructed; Single() throws unless exactly one MainWindow is
    /// open.
    /// </summary>
    private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
    private ControlChartWindow callerWindow { get; set; }

    /// <summary>
    /// Prefix for the header title and for every conclusion sentence; set once by
    /// setCharacteristicItem, before setUIelement reads it.
    /// </summary>
    private string characteristicItem; // 특성 항목

    /// <summary>
    /// resultA feeds the upper plot and the upper option messages; resultB feeds the lower plot and
    /// is the series behind the XbarRange, XbarStDev and XrmMR lookups in printOption.
    /// </summary>
    private ResultControlChartLineSeries resultA { get; set; }
    private ResultControlChartLineSeries resultB { get; set; }

    /// <summary>
    /// Upper chart state: setUpperPlot replaces the data, error and message members with the
    /// result's own collections and appends the UCL, mean and LCL line points. Keys are flagged
    /// data points and values are the option names each one broke, such as "option3". Starting as
    /// empty collections keeps the Count checks in setChartResults valid when no result is given.
    /// </summary>
    public IDictionary<DataPoint, IList<string>> upperErrorOptionMsgs { get; set; } = new Dictionary<DataPoint, IList<string>>();
    public IList<DataPoint> upperErrorLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> upperDataLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> upperUclLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> upperMeanLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> upperLclLinePoints { get; set; } = new List<DataPoint>();

    /// <summary>
    /// Lower chart counterparts, filled only by setLowerPlot; when resultB is null they stay empty,
    /// so the conclusion treats the lower chart as in control.
    /// </summary>
    public IDictionary<DataPoint, IList<string>> lowerErrorOptionMsgs { get; set; } = new Dictionary<DataPoint, IList<string>>();
    public IList<DataPoint> lowerErrorLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> lowerDataLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> lowerUclLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> lowerMeanLinePoints { get; set; } = new List<DataPoint>();
    public IList<DataPoint> lowerLclLinePoints { get; set; } = new List<DataPoint>();

    private ControlChartType type { get; set; }
    private ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType { get; set; }

    /// <summary>
    /// Read through dynamic in setCharacteristicItem, so their CharacteristicItem and ColumnDatas
    /// members are only resolved at run time.
    /// </summary>
    public Object configElement { get; set; }
    public Object configOptionsElement { get; set; }

    public ControlChartViewUserControl(ControlChartParams controlChartParams)
    {
      InitializeComponent();

      // Makes the control itself the binding source for its markup, which is why the point and
      // message properties are public.
      DataContext = this;

      this.type = controlChartParams.Type;
      this.resultA = controlChartParams.ResultA;
      this.resultB = controlChartParams.ResultB;
      this.configElement = controlChartParams.ConfigElement;
      // Both config objects must be stored before setCharacteristicItem, which reads them for the
      // singleMenu caller.
      this.configOptionsElement = controlChartParams.ConfigOptionsElement;

      setCharacteristicItem(controlChartParams.CallerType); // 특성 항목

      // Single-chart types hide the lower grid and widen the upper grid's row span by one so it
      // fills the freed row at a height of 560; XbarR, XbarS and Xrm fall to default and keep both
      // plots.
      switch (type)
      {
        // P', P, NP, U, C
        case ControlChartType.LaneyP:
        case ControlChartType.P:
        case ControlChartType.NP:
        case ControlChartType.U:
        case ControlChartType.LaneyU:
        case ControlChartType.C:

        // X bar, R, S 단독
        case ControlChartType.Xbar:
        case ControlChartType.R:
        case ControlChartType.S:
          this.Height = 560; // ChildWindowHeight 
          lowerGrid.Visibility = Visibility.Collapsed;
          Grid.SetRowSpan(upperGrid, Grid.GetRowSpan(upperGrid) + 1);
          break;
        default:
          break;
      }

      // Both plots are initialised even when the lower grid is collapsed, because setLowerPlot
      // still runs and returns early only on a null result.
      ChartManager.initPlot(upperPlot, true);
      ChartManager.initPlot(lowerPlot, true);

      // Order matters: setUIelement builds titleTextBlock from characteristicItem and
      // resultA.title, setUpperPlot copies that text as the plot title, and setLowerPlot may copy
      // the upper bottom axis range.
      setUIelement();
      setUpperPlot(resultA);
      setLowerPlot(resultB);

      // The conclusion reads the message dictionaries filled by the plot setters, so it must come
      // last. For EWMA callers it is skipped, which leaves conclusionGrid at its markup visibility
      // with no text added.
      if (controlChartParams.CallerType != ControlChartNormalityTestCapabilityAnalysisNormalCallerType.EWMACCHART)
      {
        setChartResults();
      }
    }

    private void setCharacteristicItem(ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType)
    {
      // For the singleMenu caller the name comes from the options element, falling back to the
      // configured column list with '|' turned into commas, so "A|B" gives "A,B". Other callers
      // use the SPC wizard option or the fixed label 특성 항목.
      if (callerType == ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu)
      {
        characteristicItem = string.IsNullOrEmpty(((dynamic)configOptionsElement).CharacteristicItem.Value) ? ((dynamic)configElement).ColumnDatas.Value.Replace('|', ',') : ((dynamic)configOptionsElement).CharacteristicItem.Value;
      }
      else
      {
        characteristicItem = string.IsNullOrEmpty(ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value) ? "특성 항목" : ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value;
      }
    }

    private void setUIelement()
    {
      // Restyles the conclusion area with indigo brushes, then sets the header: item "Diameter"
      // with result title "Xbar-R Chart" gives "Diameter Xbar-R Chart".
      foreach (var run in MainWindow.FindVisualChildren<Run>(conclusionGrid))
      {
        run.Foreground = ResourceManager.IndigoSubTitleBrush;
      }

      foreach (var run in MainWindow.FindVisualChildren<Border>(conclusionGrid))
      {
        run.BorderBrush = ResourceManager.IndigoBorderBrush;
      }

      titleTextBlock.Text = characteristicItem + " " + resultA.title;
    }

    private void setChartResults()
    {
      // Made visible only here, so the conclusion area appears only when a sentence is produced.
      conclusionGrid.Visibility = Visibility.Visible;

      string resultText = null;

      // Each two-chart case builds one sentence in two halves: first the upper chart's
      // between-group variation, then the lower chart's within-group variation. Each half reads
      // either as in control or as a list of violated option numbers. Only when both dictionaries
      // are empty is the shorter all-in-control sentence used.
      switch (type)
      {
        // X bar-R
        case ControlChartType.XbarR:
          // 위 X bar 관리도와 아래 R 관리도에 이상 발생 옵션 메시지가 있을 경우 결과 메시지 빌드
          if (upperErrorOptionMsgs.Count > 0 || lowerErrorOptionMsgs.Count > 0)
          {
            resultText = resultText + characteristicItem + "의 군간 변동(Xbar)은 ";
            // 위 X bar 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (upperErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              // printOptionAll appends each violated option as "n, ". A Count above zero is taken
              // to mean at least one entry was appended, and the Substring then drops the last ",
              // ". Example: options 1 and 5 give "이상(1, 5, ", trimmed to "이상(1, 5" before ")" is
              // added.
              printOptionAll(type, upperErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있고, ";
            }
            else
            {
              resultText += "관리 상태이고, ";
            }
            resultText += "군내 변동(R)은 ";
            // 아래 R 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (lowerErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              // The lower chart is looked up as XbarRange, not XbarR, so printOption resolves it
              // to resultB.
              printOptionAll(ControlChartType.XbarRange, lowerErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있다.";
            }
            else
            {
              resultText += "관리 상태이다.";
            }
          }
          else // 위 또는 아래 관리도에 이상 발생 옵션 메시지가 없을 경우
          {
            resultText = characteristicItem + "의 군간 변동(Xbar), 군내 변동(R) 모두 관리 상태이다.";
          }
          resultsTextBlock.Inlines.Add(resultText);
          break;

        // X bar-S
        case ControlChartType.XbarS:
          // 위 X bar 관리도와 아래 S 관리도에 이상 발생 옵션 메시지가 있을 경우 결과 메시지 빌드
          if (upperErrorOptionMsgs.Count > 0 || lowerErrorOptionMsgs.Count > 0)
          {
            resultText = resultText + characteristicItem + "의 군간 변동(Xbar)은 ";
            // 위 X bar 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (upperErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              printOptionAll(type, upperErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있고, ";
            }
            else
            {
              resultText += "관리 상태이고, ";
            }
            resultText += "군내 변동(S)은 ";
            // 아래 S 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (lowerErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              // XbarStDev makes printOption resolve the S chart to resultB.
              printOptionAll(ControlChartType.XbarStDev, lowerErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있다.";
            }
            else
            {
              resultText += "관리 상태이다.";
            }
          }
          else // 위 또는 아래 관리도에 이상 발생 옵션 메시지가 없을 경우
          {
            resultText = characteristicItem + "의 군간 변동(Xbar), 군내 변동(S) 모두 관리 상태이다.";
          }
          resultsTextBlock.Inlines.Add(resultText);
          break;

        // X Rm
        case ControlChartType.Xrm:
          // 위 X 관리도와 아래 Rm 관리도에 이상 발생 옵션 메시지가 있을 경우 결과 메시지 빌드
          if (upperErrorOptionMsgs.Count > 0 || lowerErrorOptionMsgs.Count > 0)
          {
            resultText = resultText + characteristicItem + "의 군간 변동(X)은 ";
            // 위 X 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (upperErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              printOptionAll(type, upperErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있고, ";
            }
            else
            {
              resultText += "관리 상태이고, ";
            }
            resultText += "군내 변동(Rm)은 ";
            // 아래 Rm 관리도에 이상 발생 옵션 메시지가 있을 경우
            if (lowerErrorOptionMsgs.Count > 0)
            {
              resultText += "이상(";
              // XrmMR makes printOption resolve the moving-range chart to resultB.
              printOptionAll(ControlChartType.XrmMR, lowerErrorOptionMsgs, ref resultText);

              resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
              resultText += ")이 발생하고 있다.";
            }
            else
            {
              resultText += "관리 상태이다.";
            }
          }
          else // 위 또는 아래 관리도에 이상 발생 옵션 메시지가 없을 경우
          {
            resultText = characteristicItem + "의 군간 변동(X), 군내 변동(Rm) 모두 관리 상태이다.";
          }
          resultsTextBlock.Inlines.Add(resultText);
          break;

        // P', P, NP, U, C
        case ControlChartType.LaneyP:
        case ControlChartType.P:
        case ControlChartType.NP:
        case ControlChartType.U:
        case ControlChartType.LaneyU:
        case ControlChartType.C:
        // X bar, R, S 단독
        case ControlChartType.Xbar:
        case ControlChartType.R:
        case ControlChartType.S:
          // Single-chart types report only the upper dictionary, since the lower plot is hidden
          // and its messages are not read here.
          if (upperErrorOptionMsgs.Count > 0)
          {
            resultText = resultText + characteristicItem + "에 이상(";
            printOptionAll(type, upperErrorOptionMsgs, ref resultText);

            resultText = resultText.Substring(0, resultText.Length - 2); // remove trailing ", "
            resultText += ")이 발생하고 있다.";
          }
          else
          {
            resultText = characteristicItem + "은(는) 관리 상태이다.";
          }
          resultsTextBlock.Inlines.Add(resultText);
          break;
      }
    }

    private void printOptionAll(ControlChartType cType, IDictionary<DataPoint, IList<string>> errorOptionMsgs, ref string resultText)
    {
      // Asks about options 1 through 8 in fixed order, so the numbers come out ascending and each
      // at most once, whatever the dictionary order or however many points broke the same option.
      printOption(cType, ControlChartOptionElementType.option1, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option2, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option3, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option4, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option5, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option6, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option7, errorOptionMsgs, ref resultText);
      printOption(cType, ControlChartOptionElementType.option8, errorOptionMsgs, ref resultText);
    }

    private void printOption(ControlChartType controlChart, ControlChartOptionElementType type, IDictionary<DataPoint, IList<string>> errorOptionMsgs, ref string resultText)
    {
      ResultControlChartLineSeries results = null;
      // Maps the chart type to the result series it describes. The series is only checked for
      // null, which stops the append when the type is unmapped or its result was not set.
      switch (controlChart)
      {
        // X bar-R
        case ControlChartType.XbarR:
          results = resultA;
          break;
        case ControlChartType.XbarRange:
          results = resultB;
          break;
        // X bar-S
        case ControlChartType.XbarS:
          results = resultA;
          break;
        case ControlChartType.XbarStDev:
          results = resultB;
          break;
        // X Rm
        case ControlChartType.Xrm:
          results = resultA;
          break;
        case ControlChartType.XrmMR:
          results = resultB;
          break;
        // P', P, NP, U, C
        case ControlChartType.LaneyP:
        case ControlChartType.P:
        case ControlChartType.NP:
        case ControlChartType.U:
        case ControlChartType.LaneyU:
        case ControlChartType.C:
        // X bar, R, S 단독
        case ControlChartType.Xbar:
        case ControlChartType.R:
        case ControlChartType.S:
          results = resultA;
          break;
      }

      if (results == null)
      {
        log.Error("결과가 정상적으로 설정되지 않았습니다.");
        return;
      }

      // collect option points errors
      if (errorOptionMsgs.Where(x => isExist(x.Value, type.ToString())).Count() > 0)
      {
        // The enclosing check compares the enum member name, e.g. option3 becomes "option3", with
        // every point's message list. A match on any point appends this option's digit and
        // separator once.
        if (type.Equals(ControlChartOptionElementType.option1))
        {
          resultText = resultText + "1, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option2))
        {
          resultText = resultText + "2, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option3))
        {
          resultText = resultText + "3, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option4))
        {
          resultText = resultText + "4, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option5))
        {
          resultText = resultText + "5, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option6))
        {
          resultText = resultText + "6, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option7))
        {
          resultText = resultText + "7, ";
        }
        else if (type.Equals(ControlChartOptionElementType.option8))
        {
          resultText = resultText + "8, ";
        }
      }
    }

    private bool isExist(IList<string> list, string str)
    {
      // Linear, case-sensitive search of one point's messages; an empty list gives false.
      foreach (var item in list)
      {
        if (item.Equals(str))
        {
          return true;
        }
      }

      return false;
    }

    private void setUpperPlot(ResultControlChartLineSeries results)
    {
      // With no upper result nothing is drawn, and the upper collections keep their initial empty
      // values.
      if (results == null)
        return;

      // These assign the result's own collections, so later changes made through either reference
      // are seen by both.
      upperDataLinePoints = results.dataLinePoints;
      upperErrorLinePoints = results.errorLinePoints;
      upperErrorOptionMsgs = results.errorOptionMsgs;
      Double ucl = results.ucl;
      Double maxUcl = ucl;
      Double lcl = results.lcl;
      Double minLcl = lcl; ;
      Double mean = results.mean;
      // Xbar-type and individual charts keep a negative LCL; every other type clamps it at zero,
      // so a P chart LCL of -0.02 is drawn and labelled as 0.
      Double lclOriginalMin = (type == ControlChartType.XbarR || type == ControlChartType.Xbar || type == ControlChartType.XbarS || type == ControlChartType.Xrm) ? lcl : Math.Max(lcl, 0);
      // Min throws on an empty point list, so the result must carry at least one data point.
      Double minDataLineX = upperDataLinePoints.Min(x => x.X);
      Int32 upperDataLineCnt = upperDataLinePoints.Count;

      // P', P, U (군별 관리한계)
      switch (type)
      {
        // P, P', U and U' use a limit per group. Each ucls[i] and lcls[i] becomes a flat step half
        // a unit either side of group i's X, except that the first step starts at X and the last
        // ends at X. For X = 1, 2, 3 with ucls 0.30, 0.25, 0.28 the points are (1,0.30) (1.5,0.30)
        // (1.5,0.25) (2.5,0.25) (2.5,0.28) (3,0.28); the shared half-way X values form the
        // vertical steps. ucls and lcls are indexed against upperDataLinePoints, so neither may be
        // longer.
        case ControlChartType.LaneyP:
        case ControlChartType.P:
        case ControlChartType.U:
        case ControlChartType.LaneyU:
          for (var i = 0; i < results.ucls.Count(); i++)
          {
            if (i == 0) // 첫 군
            {
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X, results.ucls[i]));
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X + 0.5, results.ucls[i]));
            }
            else if (i == results.ucls.Count() - 1) // 마지막 군
            {
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X - 0.5, results.ucls[i]));
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X, results.ucls[i]));
            }
            else
            {
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X - 0.5, results.ucls[i]));
              upperUclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X + 0.5, results.ucls[i]));
            }
          }

          // The centre line runs flat from one unit left of the first X to count + 1; with X
          // running 1 to 20 it spans 0 to 21.
          upperMeanLinePoints.Add(new DataPoint(minDataLineX - 1, mean));
          upperMeanLinePoints.Add(new DataPoint(upperDataLineCnt + 1, mean));

          for (var i = 0; i < results.lcls.Count(); i++)
          {
            if (i == 0) // 첫 군
            {
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X, results.lcls[i]));
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X + 0.5, results.lcls[i]));
            }
            else if (i == results.lcls.Count() - 1) // 마지막 군
            {
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X - 0.5, results.lcls[i]));
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X, results.lcls[i]));
            }
            else
            {
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X - 0.5, results.lcls[i]));
              upperLclLinePoints.Add(new DataPoint(upperDataLinePoints[i].X + 0.5, results.lcls[i]));
            }
          }

          // For per-group charts, the extremes of the group limits, rather than the scalar limits,
          // go to the styling call.
          maxUcl = results.ucls.Max();
          minLcl = results.lcls.Min();
          break;
        default:
          // Fixed-limit types, including NP and C, draw three flat lines over the same span as the
          // centre line, with the LCL at the clamped value.
          upperUclLinePoints.Add(new DataPoint(minDataLineX - 1, ucl));
          upperUclLinePoints.Add(new DataPoint(upperDataLineCnt + 1, ucl));
          upperMeanLinePoints.Add(new DataPoint(minDataLineX - 1, mean));
          upperMeanLinePoints.Add(new DataPoint(upperDataLineCnt + 1, mean));
          upperLclLinePoints.Add(new DataPoint(minDataLineX - 1, lclOriginalMin));
          upperLclLinePoints.Add(new DataPoint(upperDataLineCnt + 1, lclOriginalMin));
          break;
      }

      // maxUcl and minLcl go to the styling call; for fixed-limit types these are the unclamped
      // ucl and lcl.
      ChartManager.setIndigoControlChartLineStyle(upperPlot, upperDataLineSeries, upperUclLineSeries, upperMeanLineSeries, upperLclLineSeries, upperErrorLineSeries, upperErrorOptionMsgs, upperBottomAxis, upperLeftAxis, maxUcl, minLcl, mean, upperDataLinePoints, "LINE CHART");

      string title = String.Empty;
      string bottomTitle = String.Empty;
      string meanText = String.Empty;
      string uclText = String.Empty;
      string lclText = String.Empty;
      // Chooses the left and bottom axis titles and the centre-line legend prefix; any type not
      // listed keeps empty strings.
      switch (type)
      {
        // X bar-R, X bar
        case ControlChartType.XbarR:
        case ControlChartType.Xbar:
          title = "Xbar";
          bottomTitle = "군번호";
          meanText = "CL(X)=";
          break;
        // X bar-S
        case ControlChartType.XbarS:
          title = "Xbar";
          bottomTitle = "군번호";
          meanText = "CL(X)=";
          break;
        // X Rm
        case ControlChartType.Xrm:
          title = "Individual Value";
          bottomTitle = "Observation";
          meanText = "CL(X)=";
          break;
        // NP
        case ControlChartType.NP:
          title = "Count";
          bottomTitle = "군번호";
          meanText = "CL(NP)=";
          break;
        // C
        case ControlChartType.C:
          title = "Count";
          bottomTitle = "군번호";
          meanText = "CL(C)=";
          break;
        // P
        case ControlChartType.P:
          title = "Proportion";
          bottomTitle = "군번호";
          meanText = "CL(P)=";
          break;
        // P(Arcsine)
        case ControlChartType.LaneyP:
          title = "Proportion";
          bottomTitle = "군번호";
          meanText = "CL(P')=";
          break;
        // U
        case ControlChartType.U:
          title = "Count Per Unit";
          bottomTitle = "군번호";
          meanText = "CL(U)=";
          break;
        case ControlChartType.LaneyU:
          title = "Count Per Unit";
          bottomTitle = "군번호";
          meanText = "CL(U')=";
          break;
        // R
        case ControlChartType.R:
          title = "Range";
          bottomTitle = "군번호";
          meanText = "CL(R)=";
          break;
        // S
        case ControlChartType.S:
          title = "StDev";
          bottomTitle = "군번호";
          meanText = "CL(S)=";
          break;
      }

      uclText = "UCL=";
      lclText = "LCL=";

      // Reuses the header text from setUIelement, which must already have run.
      upperPlot.Title = titleTextBlock.Text;
      upperPlot.Subtitle = String.Empty;
      upperLeftAxis.Title = title;
      upperBottomAxis.Title = bottomTitle;
      // The legends show the scalar ucl and the clamped LCL even for per-group charts, whose drawn
      // limits vary by group.
      upperUclLineSeries.Title = uclText + ucl.ToString(tmpUclLclMeanFormat);
      upperMeanLineSeries.Title = meanText + mean.ToString(tmpUclLclMeanFormat);
      upperLclLineSeries.Title = lclText + lclOriginalMin.ToString(tmpUclLclMeanFormat);
    }

    private void setLowerPlot(ResultControlChartLineSeries results)
    {
      // A null lower result leaves the lower plot unset and the lower collections empty.
      if (results == null)
        return;

      lowerDataLinePoints = results.dataLinePoints;
      lowerErrorLinePoints = results.errorLinePoints;
      lowerErrorOptionMsgs = results.errorOptionMsgs;
      Double ucl = results.ucl;
      Double lcl = results.lcl;
      Double mean = results.mean;
      // Unlike the upper chart, the lower chart always clamps its LCL at zero.
      Double lclOriginalMin = Math.Max(lcl, 0);
      Double minDataLineX = lowerDataLinePoints.Min(x => x.X);
      Int32 lowerDataLineCnt = lowerDataLinePoints.Count;

      // Fixed limit lines run from two units left of the first X to count + 2, one unit wider on
      // each side than on the upper chart.
      lowerUclLinePoints.Add(new DataPoint(minDataLineX - 2, ucl));
      lowerUclLinePoints.Add(new DataPoint(lowerDataLineCnt + 2, ucl));
      lowerMeanLinePoints.Add(new DataPoint(minDataLineX - 2, mean));
      lowerMeanLinePoints.Add(new DataPoint(lowerDataLineCnt + 2, mean));
      lowerLclLinePoints.Add(new DataPoint(minDataLineX - 2, lclOriginalMin));
      lowerLclLinePoints.Add(new DataPoint(lowerDataLineCnt + 2, lclOriginalMin));

      // The clamped LCL, not the raw lcl, is passed as the lower limit to the styling call.
      ChartManager.setIndigoControlChartLineStyle(lowerPlot, lowerDataLineSeries, lowerUclLineSeries, lowerMeanLineSeries, lowerLclLineSeries, lowerErrorLineSeries, lowerErrorOptionMsgs, lowerBottomAxis, lowerLeftAxis, ucl, lclOriginalMin, mean, lowerDataLinePoints, "LINE CHART");

      lowerPlot.Title = results.title;
      lowerPlot.Subtitle = String.Empty;

      // The axis ranges computed here are set after styling. The y range covers the data and both
      // limits, plus a tenth of that span on each side: data from 0.5 to 4 with UCL 5 and LCL 0
      // spans 0 to 5, so the margin is 0.5 and the axis runs from -0.5 to 5.5.
      Double minLowerPlotDataLineX = lowerDataLinePoints.Min(x => x.X);
      Double maxLowerPlotDataLineX = lowerDataLinePoints.Max(x => x.X);
      Double minLowerPlotDataLineY = Math.Min(lowerDataLinePoints.Min(x => x.Y), lclOriginalMin);
      Double maxLowerPlotDataLineY = Math.Max(lowerDataLinePoints.Max(x => x.Y), ucl);
      double xMargin = 0.5;
      double yMargin = (maxLowerPlotDataLineY - minLowerPlotDataLineY) / 10;

      String title = String.Empty;
      String bottomTitle = String.Empty;
      String meanText = String.Empty;
      String uclText = String.Empty;
      String lclText = String.Empty;

      // Only the three two-chart types get titles; any other type leaves the lower axis titles and
      // the centre-line prefix empty.
      switch (type)
      {
        // X bar-R
        case ControlChartType.XbarR:
          title = "R";
          bottomTitle = "군 번호";
          meanText = "CL(R)=";
          break;
        // X bar-S
        case ControlChartType.XbarS:
          title = "표준편차";
          bottomTitle = "군 번호";
          meanText = "CL(S)=";
          break;
        // X Rm
        case ControlChartType.Xrm:
          title = "Moving Range";
          bottomTitle = "Observation";
          meanText = "CL(Rm)=";
          break;
      }

      uclText = "UCL=";
      lclText = "LCL=";

      // For X-Rm the lower x axis copies the upper axis bounds, so each moving range lines up with
      // its observation. Other types pad the data's X range by half a unit on each side.
      if (type == ControlChartType.Xrm)
      {
        lowerBottomAxis.Minimum = upperBottomAxis.Minimum;
        lowerBottomAxis.Maximum = upperBottomAxis.Maximum;
      }
      else
      {
        lowerBottomAxis.Minimum = minLowerPlotDataLineX - xMargin;
        lowerBottomAxis.Maximum = maxLowerPlotDataLineX + xMargin;
      }
      lowerBottomAxis.Title = bottomTitle;
      lowerLeftAxis.Title = title;
      lowerLeftAxis.Minimum = minLowerPlotDataLineY - yMargin;
      lowerLeftAxis.Maximum = maxLowerPlotDataLineY + yMargin;
      lowerUclLineSeries.Title = uclText + ucl.ToString(tmpUclLclMeanFormat);
      lowerMeanLineSeries.Title = meanText + mean.ToString(tmpUclLclMeanFormat);
      lowerLclLineSeries.Title = lclText + lclOriginalMin.ToString(tmpUclLclMeanFormat);
    }
  }
}
