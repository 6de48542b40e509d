/*
 * Shows an options dialog for one of the testing-and-estimation analyses and edits that analysis's
 * saved settings. The constructor fixes the test type, fills the title and captions from resource
 * strings, picks the matching settings element from ProjectManager.Config, shows or hides the
 * inputs that only some types use, and copies the stored values into the controls. InitValue must
 * run before optionValueInit, because optionValueInit reads configElement. On OK the confidence
 * level is checked, the control values are written back into configElement in the same shapes they
 * were read, and the window closes. Cancel and the close button leave configElement untouched.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Input;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows;

namespace QI4A
{
    /// <summary>
    /// TestEstimationOptionsWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationOptionsWindow : Window
    {
        /// <summary>
        /// Every switch in this class branches on this value. It decides which settings element,
        /// title and inputs the window uses, and a value none of the switches list only reaches
        /// their default branches.
        /// </summary>
        public TestEstimationTestType type { get; set; } // 저장된 옵션에서 가져오기 위해서 type을 지정한다.
        /// <summary>
        /// Holds the settings node that InitValue chose. Because it is dynamic, each member read or
        /// write below, such as ConfidenceLevel.Value or EstimationMode.Value, is bound at runtime,
        /// so a missing member throws while running rather than failing to compile. It stays null
        /// if InitValue reaches its default case.
        /// </summary>
        public dynamic configElement { get; set; }
        /// <summary>
        /// One NLog logger shared by every instance of the window. Both try blocks send their
        /// caught exceptions here.
        /// </summary>
        private readonly static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The order of calls matters. InitLangugeResource needs only type, but optionValueInit
        /// reads configElement, so InitValue has to run before it. The bool results of InitValue
        /// and optionValueInit are discarded, so a failure shows only in the log and in controls
        /// left at their XAML defaults. inputHypothesizedTypeSelectedIndex only changes anything
        /// for OneVariance.
        /// </summary>
        public TestEstimationOptionsWindow(Window caller, TestEstimationTestType _type, int inputHypothesizedTypeSelectedIndex = 0)
        {
 
            InitializeComponent();
            // A WPF window with an Owner stays in front of that owner and is closed along with it.
            this.Owner = caller;
            this.type = _type;
            InitLangugeResource(inputHypothesizedTypeSelectedIndex);

            InitValue();
            initUIElement();
            optionValueInit();

        }
        /// <summary>
        /// Maps each of the fifteen listed test types to its own element under
        /// ProjectManager.Config.Qda.TestingAndEstimation. The default case only posts the error
        /// status text and still returns true, leaving configElement unchanged, which is null on a
        /// new window. The method returns false only when walking the config path throws.
        /// </summary>
        bool InitValue()
        {
            try
            {

                switch (this.type)
                {
                    case TestEstimationTestType.OnePopulationNonConformity:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleNonconformity;
                        break;

                    case TestEstimationTestType.OnePopulationDefects:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleDefects;
                        break;

                    case TestEstimationTestType.OneSampleZTest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleZtest;
                        break;

                    case TestEstimationTestType.OneSampleTTest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleTtest;
                        break;

                    case TestEstimationTestType.OneVariance:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneVariance;
                        break;

                    case TestEstimationTestType.OnePopulationProportion:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleProportion;
                        break;

                    case TestEstimationTestType.OnePopulationRate:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleRate;
                        break;

                    case TestEstimationTestType.TwoPopulationNonConformity:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleNonconformity;
                        break;

                    case TestEstimationTestType.TwoPopulationDefects:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleDefects;
                        break;

                    case TestEstimationTestType.TwoSampleZTest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleZtest;
                        break;

                    case TestEstimationTestType.TwoSampleTTest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleTtest;
                        break;

                    case TestEstimationTestType.PairedTTest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.PairedTtest;
                        break;

                    case TestEstimationTestType.TwoPopulationProportion:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleProportion;
                        break;

                    case TestEstimationTestType.TwoPopulationRate:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleRate;
                        break;

                    case TestEstimationTestType.TwoVariance:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoVariance;
                        break;

                    default:

                        ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);

                        break;

                }
            }
            catch (Exception err)
            {
                // The exception is logged and reported as false, but the constructor ignores that
                // result and goes on to optionValueInit.
                log.Error(err);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills the captions from ResourceManager.resources in three passes: the title for each
        /// type, the characteristic labels for the one-sample or two-sample group, and the three
        /// alternative-hypothesis items worded for the quantity under test. Each pass returns early
        /// on an unlisted type, so every caption set after that point, including OK and Cancel,
        /// keeps its XAML text.
        /// </summary>
        private void InitLangugeResource(int inputHypothesizedTypeSelectedIndex)
        {
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationNonConformity:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectiveTestNP");
                    break;
                case TestEstimationTestType.OnePopulationProportion:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectRateTestP");
                    break;
                case TestEstimationTestType.OnePopulationDefects:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsC");
                    break;
                case TestEstimationTestType.OneSampleZTest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationZtestKnown");
                    break;
                case TestEstimationTestType.OneSampleTTest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationTtestUnknown");
                    break;
                case TestEstimationTestType.PairedTTest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menuPairedTtestUnknown");
                    break;
                case TestEstimationTestType.TwoPopulationNonConformity:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectiveTestNP");
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectRateTestP");
                    break;
                case TestEstimationTestType.TwoPopulationDefects:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsC");
                    break;
                case TestEstimationTestType.TwoPopulationRate:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsPerUnitU");
                    break;
                case TestEstimationTestType.TwoSampleZTest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationZtestKnown");
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationTtestUnknown");
                    break;

                case TestEstimationTestType.OneVariance:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationX2test");
                    break;

                case TestEstimationTestType.OnePopulationRate:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsPerUnitU");
                    break;

                case TestEstimationTestType.TwoVariance:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationFtest");
                    break;

                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            // These three captions are set for every listed type. The switch below then replaces
            // the characteristic caption for the two-sample group.
            confidenceLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            alternativeHypothesisTextBlock.Text = ResourceManager.resources.GetString("textBlockAlternativeHypothesis");
            characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationNonConformity:
                case TestEstimationTestType.OnePopulationProportion:
                case TestEstimationTestType.OnePopulationDefects:
                case TestEstimationTestType.OneSampleZTest:
                case TestEstimationTestType.OneSampleTTest:
                case TestEstimationTestType.OnePopulationRate:
                case TestEstimationTestType.OneVariance:
                    characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");
                    break;
                case TestEstimationTestType.TwoPopulationNonConformity:
                case TestEstimationTestType.TwoPopulationProportion:
                case TestEstimationTestType.TwoPopulationDefects:
                case TestEstimationTestType.TwoPopulationRate:
                case TestEstimationTestType.TwoSampleZTest:
                case TestEstimationTestType.TwoSampleTTest:
                case TestEstimationTestType.PairedTTest:
                case TestEstimationTestType.TwoVariance:
                    // Two-sample types use numbered captions, one per sample. The second caption
                    // belongs to the grid that initUIElement makes visible for the same eight
                    // types.
                    characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem1");
                    characteristicItem2TextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem2");
                    break;
                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            // The three items keep the same order for every type, so SelectedIndex 0 to 2 names
            // the same slot whatever the captions say. okButton_Click depends on this when it
            // stores modes 1 to 3.
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationNonConformity:
                case TestEstimationTestType.TwoPopulationNonConformity:
                case TestEstimationTestType.OnePopulationDefects:
                case TestEstimationTestType.TwoPopulationDefects:
                case TestEstimationTestType.OneSampleZTest:
                case TestEstimationTestType.OneSampleTTest:
                    // Nonconformity, defect and one-sample mean tests share the mean wording. The
                    // two-sample mean tests and the paired test below use the difference wording.
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean3");

                    break;

                case TestEstimationTestType.TwoSampleZTest:
                case TestEstimationTestType.TwoSampleTTest:
                case TestEstimationTestType.PairedTTest:
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference3");

                    break;


                // Here the caller's index chooses the wording: 0 gives standard deviation and 1
                // gives variance. Any other index leaves the three items with their existing
                // captions, and the outer break still lets the rest of the method run.
                case TestEstimationTestType.OneVariance:
                    switch (inputHypothesizedTypeSelectedIndex)
                    {
                        case 0:
                            this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisStandardDeviation1");
                            this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisStandardDeviation2");
                            this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisStandardDeviation3");

                            break;
                        case 1:
                            this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisVariance1");
                            this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisVariance2");
                            this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisVariance3");
                            break;
                    }
                    break;

                case TestEstimationTestType.OnePopulationProportion:
                case TestEstimationTestType.TwoPopulationProportion:
                case TestEstimationTestType.OnePopulationRate:
                case TestEstimationTestType.TwoPopulationRate:
                case TestEstimationTestType.TwoVariance:
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio3");

                    break;

                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            // The equal-variance caption is set for every listed type, even though initUIElement
            // hides its grid except for the two-sample z and t tests.
            assumeEqualVariancesCheckBox.Content = ResourceManager.resources.GetString("checkBoxAssumeEqualVariances");

            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }
        /// <summary>
        /// Shows only the inputs that the test type uses. The equal-variance grid is visible only
        /// for TwoSampleZTest and TwoSampleTTest and is collapsed for every other value, unlisted
        /// ones included. The second characteristic grid is visible for the eight two-sample types,
        /// PairedTTest among them.
        /// </summary>
        void initUIElement()
        {

            switch (this.type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                case TestEstimationTestType.TwoSampleTTest:
                    this.assumeEqualVariancesGrid.Visibility = Visibility.Visible;
                    break;
                default:
                    this.assumeEqualVariancesGrid.Visibility = Visibility.Collapsed;
                    break;
            }

            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationNonConformity:
                case TestEstimationTestType.OnePopulationProportion:
                case TestEstimationTestType.OnePopulationDefects:
                case TestEstimationTestType.OneSampleZTest:
                case TestEstimationTestType.OneSampleTTest:
                case TestEstimationTestType.OnePopulationRate:
                case TestEstimationTestType.OneVariance:
                    this.characteristicItem2Grid.Visibility = Visibility.Collapsed;
                    break;
                case TestEstimationTestType.TwoPopulationNonConformity:
                case TestEstimationTestType.TwoPopulationProportion:
                case TestEstimationTestType.TwoPopulationDefects:
                case TestEstimationTestType.TwoPopulationRate:
                case TestEstimationTestType.TwoSampleZTest:
                case TestEstimationTestType.TwoSampleTTest:
                case TestEstimationTestType.PairedTTest:
                case TestEstimationTestType.TwoVariance:
                    this.characteristicItem2Grid.Visibility = Visibility.Visible;
                    break;
                // For an unlisted type, characteristicItem2Grid keeps its XAML visibility and only
                // the status text is posted.
                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    break;
            }
        }
        /// <summary>
        /// Copies the stored settings into the controls. Any exception is logged and gives false;
        /// examples are configElement being null after InitValue's default case, or a stored value
        /// that cannot be bound to the target property. Every control after the failing line keeps
        /// its XAML value.
        /// </summary>
        bool optionValueInit()
        {

            try
            {

                // The stored value is assigned directly to Text, so at runtime it has to be
                // convertible to a string. Otherwise binding throws and the catch below takes
                // over.
                confidenceLevelTextBox.Text = configElement.ConfidenceLevel.Value;
                // EstimationMode is stored 1-based and the combo box is 0-based. A stored 3
                // selects index 2, the third item, and a stored 0 gives -1, which WPF treats as no
                // selection.
                alternativeHypothesisComboBox.SelectedIndex = configElement.EstimationMode.Value - 1;
                characteristicItemTextBox.Text = configElement.CharacteristicItem.Value;

                switch (this.type)
                {

                    // Only the two-sample types read CharacteristicItem2, so one-sample elements
                    // are never asked for that member.
                    case TestEstimationTestType.TwoPopulationNonConformity:
                    case TestEstimationTestType.TwoPopulationProportion:
                    case TestEstimationTestType.TwoPopulationDefects:
                    case TestEstimationTestType.TwoPopulationRate:
                    case TestEstimationTestType.TwoSampleZTest:
                    case TestEstimationTestType.TwoSampleTTest:
                    case TestEstimationTestType.PairedTTest:
                    case TestEstimationTestType.TwoVariance:
                        characteristicItem2TextBox.Text = configElement.CharacteristicItem2.Value;
                        break;

                    case TestEstimationTestType.OnePopulationNonConformity:
                    case TestEstimationTestType.OnePopulationProportion:
                    case TestEstimationTestType.OnePopulationDefects:
                    case TestEstimationTestType.OneSampleZTest:
                    case TestEstimationTestType.OneSampleTTest:
                    case TestEstimationTestType.OnePopulationRate:
                    case TestEstimationTestType.OneVariance:
                        break;

                    default:
                        ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                        break;
                }

                // EqualVariance is read only for the two types whose checkbox is visible. For
                // every other type the checkbox keeps its XAML state.
                if (this.type.Equals(TestEstimationTestType.TwoSampleZTest) || this.type.Equals(TestEstimationTestType.TwoSampleTTest))
                {
                    assumeEqualVariancesCheckBox.IsChecked = configElement.EqualVariance.IsChecked;
                }

            }
            catch (Exception err)
            {
                log.Error(err);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates the confidence level, writes the controls back into configElement in the same
        /// order and shapes that optionValueInit read them, then closes. A failed validation
        /// returns before anything is written and leaves the window open. Nothing here sits in a
        /// try block, so a binding error on configElement propagates out of the click handler.
        /// </summary>
        void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!inputValidation())
            {
                return;
            }

            // The confidence level is stored as the text typed. inputValidation has checked it
            // only through TextboxTool.
            configElement.ConfidenceLevel.Value = confidenceLevelTextBox.Text;

            // Converts the 0-based selection back to the 1-based mode, so index 1 stores 2. With
            // no selection (-1) no case matches and the stored mode keeps its previous value.
            switch (alternativeHypothesisComboBox.SelectedIndex)
            {
                case 0:
                    configElement.EstimationMode.Value = 1;
                    break;
                case 1:
                    configElement.EstimationMode.Value = 2;
                    break;
                case 2:
                    configElement.EstimationMode.Value = 3;
                    break;
            }

            configElement.CharacteristicItem.Value = characteristicItemTextBox.Text;

            switch (this.type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                case TestEstimationTestType.TwoPopulationProportion:
                case TestEstimationTestType.TwoPopulationDefects:
                case TestEstimationTestType.TwoPopulationRate:
                case TestEstimationTestType.TwoSampleZTest:
                case TestEstimationTestType.TwoSampleTTest:
                case TestEstimationTestType.PairedTTest:
                case TestEstimationTestType.TwoVariance:
                    // Mirrors the read side: only the two-sample types write the second
                    // characteristic item.
                    configElement.CharacteristicItem2.Value = characteristicItem2TextBox.Text;
                    break;

                case TestEstimationTestType.OnePopulationNonConformity:
                case TestEstimationTestType.OnePopulationProportion:
                case TestEstimationTestType.OnePopulationDefects:
                case TestEstimationTestType.OneSampleZTest:
                case TestEstimationTestType.OneSampleTTest:
                case TestEstimationTestType.OnePopulationRate:
                case TestEstimationTestType.OneVariance:
                    break;

                // For an unlisted type the handler returns without closing. By then
                // ConfidenceLevel, EstimationMode and CharacteristicItem have already been
                // written.
                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            // Only the two-sample z and t tests store the checkbox state. IsChecked is a nullable
            // bool, so a third state would pass through as null.
            if (this.type.Equals(TestEstimationTestType.TwoSampleZTest) || this.type.Equals(TestEstimationTestType.TwoSampleTTest))
            {
                configElement.EqualVariance.IsChecked = assumeEqualVariancesCheckBox.IsChecked;
            }

            // Close is reached only after every write above has finished without throwing.
            this.Close();
        }
        /// <summary>
        /// Closes without writing, so edits in the controls are dropped and configElement keeps the
        /// values it was opened with.
        /// </summary>
        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Behaves exactly like Cancel and writes nothing back.
        /// </summary>
        void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Lets the user drag the window by pressing anywhere on it. DragMove is called only for
        /// the left button, because WPF throws from DragMove when the left button is not down.
        /// </summary>
        void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        /// <summary>
        /// Does nothing when called: it neither sets e.Cancel nor saves, so saving happens only in
        /// okButton_Click.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// Only the confidence level box is checked, and TextboxTool.checkDoubleAndAddTooltip
        /// decides whether it passes. A false result stops okButton_Click before it writes
        /// anything. The characteristic item fields are stored without any check.
        /// </summary>
        bool inputValidation()
        {
            return TextboxTool.checkDoubleAndAddTooltip(confidenceLevelTextBox);
        }
    }
}
