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
        public TestEstimationTestType type { get; set; } // 저장된 옵션에서 가져오기 위해서 type을 지정한다.
        public dynamic configElement { get; set; }
        private readonly static Logger log = LogManager.GetCurrentClassLogger();
        public TestEstimationOptionsWindow(Window caller, TestEstimationTestType _type, int inputHypothesizedTypeSelectedIndex = 0)
        {
 
            InitializeComponent();
            this.Owner = caller;
            this.type = _type;
            InitLangugeResource(inputHypothesizedTypeSelectedIndex);

            InitValue();
            initUIElement();
            optionValueInit();

        }
        bool InitValue()
        {
            try
            {

                switch (this.type)
                {
                    case TestEstimationTestType.OneSampleNonconformity:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleNonconformity;
                        break;

                    case TestEstimationTestType.OneSampleDefects:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleDefects;
                        break;

                    case TestEstimationTestType.OneSampleZtest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleZtest;
                        break;

                    case TestEstimationTestType.OneSampleTtest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleTtest;
                        break;

                    case TestEstimationTestType.OneVariance:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneVariance;
                        break;

                    case TestEstimationTestType.OneSampleProportion:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleProportion;
                        break;

                    case TestEstimationTestType.OneSampleRate:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleRate;
                        break;

                    case TestEstimationTestType.TwoSampleNonconformity:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleNonconformity;
                        break;

                    case TestEstimationTestType.TwoSampleDefects:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleDefects;
                        break;

                    case TestEstimationTestType.TwoSampleZtest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleZtest;
                        break;

                    case TestEstimationTestType.TwoSampleTtest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleTtest;
                        break;

                    case TestEstimationTestType.PairedTtest:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.PairedTtest;
                        break;

                    case TestEstimationTestType.TwoSampleProportion:
                        this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleProportion;
                        break;

                    case TestEstimationTestType.TwoSampleRate:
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
                log.Error(err);
                return false;
            }
            return true;
        }
        private void InitLangugeResource(int inputHypothesizedTypeSelectedIndex)
        {
            switch (this.type)
            {
                case TestEstimationTestType.OneSampleNonconformity:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectiveTestNP");
                    break;
                case TestEstimationTestType.OneSampleProportion:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectRateTestP");
                    break;
                case TestEstimationTestType.OneSampleDefects:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsC");
                    break;
                case TestEstimationTestType.OneSampleZtest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationZtestKnown");
                    break;
                case TestEstimationTestType.OneSampleTtest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationTtestUnknown");
                    break;
                case TestEstimationTestType.PairedTtest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menuPairedTtestUnknown");
                    break;
                case TestEstimationTestType.TwoSampleNonconformity:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectiveTestNP");
                    break;
                case TestEstimationTestType.TwoSampleProportion:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectRateTestP");
                    break;
                case TestEstimationTestType.TwoSampleDefects:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsC");
                    break;
                case TestEstimationTestType.TwoSampleRate:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsPerUnitU");
                    break;
                case TestEstimationTestType.TwoSampleZtest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationZtestKnown");
                    break;
                case TestEstimationTestType.TwoSampleTtest:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationTtestUnknown");
                    break;

                case TestEstimationTestType.OneVariance:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationX2test");
                    break;

                case TestEstimationTestType.OneSampleRate:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsPerUnitU");
                    break;

                case TestEstimationTestType.TwoVariance:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationFtest");
                    break;

                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            confidenceLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            alternativeHypothesisTextBlock.Text = ResourceManager.resources.GetString("textBlockAlternativeHypothesis");
            characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            switch (this.type)
            {
                case TestEstimationTestType.OneSampleNonconformity:
                case TestEstimationTestType.OneSampleProportion:
                case TestEstimationTestType.OneSampleDefects:
                case TestEstimationTestType.OneSampleZtest:
                case TestEstimationTestType.OneSampleTtest:
                case TestEstimationTestType.OneSampleRate:
                case TestEstimationTestType.OneVariance:
                    characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");
                    break;
                case TestEstimationTestType.TwoSampleNonconformity:
                case TestEstimationTestType.TwoSampleProportion:
                case TestEstimationTestType.TwoSampleDefects:
                case TestEstimationTestType.TwoSampleRate:
                case TestEstimationTestType.TwoSampleZtest:
                case TestEstimationTestType.TwoSampleTtest:
                case TestEstimationTestType.PairedTtest:
                case TestEstimationTestType.TwoVariance:
                    characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem1");
                    characteristicItem2TextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem2");
                    break;
                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            switch (this.type)
            {
                case TestEstimationTestType.OneSampleNonconformity:
                case TestEstimationTestType.TwoSampleNonconformity:
                case TestEstimationTestType.OneSampleDefects:
                case TestEstimationTestType.TwoSampleDefects:
                case TestEstimationTestType.OneSampleZtest:
                case TestEstimationTestType.OneSampleTtest:
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisMean3");

                    break;

                case TestEstimationTestType.TwoSampleZtest:
                case TestEstimationTestType.TwoSampleTtest:
                case TestEstimationTestType.PairedTtest:
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisDifference3");

                    break;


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

                case TestEstimationTestType.OneSampleProportion:
                case TestEstimationTestType.TwoSampleProportion:
                case TestEstimationTestType.OneSampleRate:
                case TestEstimationTestType.TwoSampleRate:
                case TestEstimationTestType.TwoVariance:
                    this.alternativeHypothesisComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio1");
                    this.alternativeHypothesisComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio2");
                    this.alternativeHypothesisComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemAlternativeHypothesisRatio3");

                    break;

                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            assumeEqualVariancesCheckBox.Content = ResourceManager.resources.GetString("checkBoxAssumeEqualVariances");

            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }
        void initUIElement()
        {

            switch (this.type)
            {
                case TestEstimationTestType.TwoSampleZtest:
                case TestEstimationTestType.TwoSampleTtest:
                    this.assumeEqualVariancesGrid.Visibility = Visibility.Visible;
                    break;
                default:
                    this.assumeEqualVariancesGrid.Visibility = Visibility.Collapsed;
                    break;
            }

            switch (this.type)
            {
                case TestEstimationTestType.OneSampleNonconformity:
                case TestEstimationTestType.OneSampleProportion:
                case TestEstimationTestType.OneSampleDefects:
                case TestEstimationTestType.OneSampleZtest:
                case TestEstimationTestType.OneSampleTtest:
                case TestEstimationTestType.OneSampleRate:
                case TestEstimationTestType.OneVariance:
                    this.characteristicItem2Grid.Visibility = Visibility.Collapsed;
                    break;
                case TestEstimationTestType.TwoSampleNonconformity:
                case TestEstimationTestType.TwoSampleProportion:
                case TestEstimationTestType.TwoSampleDefects:
                case TestEstimationTestType.TwoSampleRate:
                case TestEstimationTestType.TwoSampleZtest:
                case TestEstimationTestType.TwoSampleTtest:
                case TestEstimationTestType.PairedTtest:
                case TestEstimationTestType.TwoVariance:
                    this.characteristicItem2Grid.Visibility = Visibility.Visible;
                    break;
                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    break;
            }
        }
        bool optionValueInit()
        {

            try
            {

                confidenceLevelTextBox.Text = configElement.ConfidenceLevel.Value;
                alternativeHypothesisComboBox.SelectedIndex = configElement.EstimationMode.Value - 1;
                characteristicItemTextBox.Text = configElement.CharacteristicItem.Value;

                switch (this.type)
                {

                    case TestEstimationTestType.TwoSampleNonconformity:
                    case TestEstimationTestType.TwoSampleProportion:
                    case TestEstimationTestType.TwoSampleDefects:
                    case TestEstimationTestType.TwoSampleRate:
                    case TestEstimationTestType.TwoSampleZtest:
                    case TestEstimationTestType.TwoSampleTtest:
                    case TestEstimationTestType.PairedTtest:
                    case TestEstimationTestType.TwoVariance:
                        characteristicItem2TextBox.Text = configElement.CharacteristicItem2.Value;
                        break;

                    case TestEstimationTestType.OneSampleNonconformity:
                    case TestEstimationTestType.OneSampleProportion:
                    case TestEstimationTestType.OneSampleDefects:
                    case TestEstimationTestType.OneSampleZtest:
                    case TestEstimationTestType.OneSampleTtest:
                    case TestEstimationTestType.OneSampleRate:
                    case TestEstimationTestType.OneVariance:
                        break;

                    default:
                        ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                        break;
                }

                if (configElement.Equals("twoSampleZtest") || configElement.Equals("twoSampleTtest"))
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
        void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!inputValidation())
            {
                return;
            }

            configElement.ConfidenceLevel.Value = confidenceLevelTextBox.Text;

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
                case TestEstimationTestType.TwoSampleNonconformity:
                case TestEstimationTestType.TwoSampleProportion:
                case TestEstimationTestType.TwoSampleDefects:
                case TestEstimationTestType.TwoSampleRate:
                case TestEstimationTestType.TwoSampleZtest:
                case TestEstimationTestType.TwoSampleTtest:
                case TestEstimationTestType.PairedTtest:
                case TestEstimationTestType.TwoVariance:
                    configElement.CharacteristicItem2.Value = characteristicItem2TextBox.Text;
                    break;

                case TestEstimationTestType.OneSampleNonconformity:
                case TestEstimationTestType.OneSampleProportion:
                case TestEstimationTestType.OneSampleDefects:
                case TestEstimationTestType.OneSampleZtest:
                case TestEstimationTestType.OneSampleTtest:
                case TestEstimationTestType.OneSampleRate:
                case TestEstimationTestType.OneVariance:
                    break;

                default:
                    ResponseManager.SetStateTextAsync("옵션을 설정하는 도중 오류가 발생하였습니다.", StateTextType.NORMAL);
                    return;
            }

            if (this.type.Equals(TestEstimationTestType.TwoSampleZtest) || this.type.Equals(TestEstimationTestType.TwoSampleTtest))
            {
                configElement.EqualVariance.IsChecked = assumeEqualVariancesCheckBox.IsChecked;
            }

            this.Close();
        }
        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        bool inputValidation()
        {
            return TextboxTool.checkDoubleAndAddTooltip(confidenceLevelTextBox);
        }
    }
}
