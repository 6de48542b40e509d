/*
 * Lets the user choose the standard deviation estimate mode stored in the calling window's
 * configOptionsElement. The constructor parses the stored number and checks the matching radio
 * button. The Checked handlers keep the current choice in estimatingRepeatabilityMode, and OK
 * writes it back as a string. Cancel and the close button leave the stored value untouched.
 */
using System;
using System.Data;
using System.Windows;
using NLog;

using CommonQILibrary.Models;

namespace QI4A
{
	/// <summary>
	/// Logique d'interaction pour GageRangeOptionsWindow.xaml
	/// </summary>
	public partial class GageRangeOptionsWindow : Window
	{
		/// <summary>
		/// Mode 1, 2 or 3 stands for the stdev, range or pool button. It stays 0 if the stored
		/// value cannot be parsed.
		/// </summary>
		private int estimatingRepeatabilityMode = 0;

		private GageRangeWindow callerWindow { get; set; }

		public GageRange configOptionsElement { get; set; }

		public GageRangeOptionsWindow( Window caller )
		{
			this.InitializeComponent();

			this.Owner = caller;
			// The caller must be a GageRangeWindow, otherwise callerWindow is null and the next
			// line throws.
			this.callerWindow = caller as GageRangeWindow;
			this.configOptionsElement = this.callerWindow.configOptionsElement;

			this.InitLangugeResource();
			// The result is ignored, so a failed load still opens the dialog.
			this.initOptionValues();
			return;
		}

		private void InitLangugeResource()
		{
			// 表題
			this.titleTextBlock.Text                      = ResourceManager.resources.GetString( "textBlockTitle" );
			this.estimatingRepeatabilityModeTextBlock.Text= ResourceManager.resources.GetString( "textBlockEstimatingRepeatabilityMode" );
			this.stdevRadioButton.Content                 = ResourceManager.resources.GetString( "textBlockEstimateRepeatabilityStdev" );
			this.rangeRadioButton.Content                 = ResourceManager.resources.GetString( "textBlockEstimateRepeatabilityRange" );
			this.poolRadioButton.Content                  = ResourceManager.resources.GetString( "textBlockEstimateRepeatabilityPool" );

			// ボタン
			this.okButton.Content     = ResourceManager.resources.GetString( "buttonOk" );
			this.cancelButton.Content = ResourceManager.resources.GetString( "buttonCancel" );
		}

		/// <summary>
		/// A stored value such as "abc" makes Convert.ToInt32 throw, and the exception is logged
		/// and false returned. No button is checked and the field keeps 0, so pressing OK would
		/// then store "0".
		/// </summary>
		private bool initOptionValues()
		{
			try
			{
				// 標準偏差の推定モード
				this.estimatingRepeatabilityMode = Convert.ToInt32( this.configOptionsElement.StandardDeviationEstimateMode.Value );
				switch( this.estimatingRepeatabilityMode )
				{
				case 1: this.stdevRadioButton.IsChecked = true; break;
				case 2: this.rangeRadioButton.IsChecked = true; break;
				case 3: this.poolRadioButton.IsChecked  = true; break;
				}
			}
			catch( Exception e )
			{
				log.Error( e );
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Event procedure for when the OK button has been clicked.
		/// </summary>
		/// <param name="sender">Control which called this procedure.</param>
		/// <param name="e">Event variable.</param>
		private void okButton_Click( object sender, RoutedEventArgs e )
		{
			// 標準偏差の推定モード
			this.configOptionsElement.StandardDeviationEstimateMode.Value = this.estimatingRepeatabilityMode.ToString();

			// The value is written before closing, so the caller sees it once this dialog is gone.
			this.Close();
			return;
		}
		
		private void cancelButton_Click( object sender, RoutedEventArgs e )
		{
			// Closes without writing, which keeps the previous mode.
			this.Close();
			return;
		}

		private void Window_Closing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			return;
		}

		private void Window_MouseDown( object sender, System.Windows.Input.MouseButtonEventArgs e )
		{
			// DragMove requires the left button to be down.
			if( e.ChangedButton == System.Windows.Input.MouseButton.Left )
			{
				this.DragMove();
			}
			return;
		}

		private void xButton_Click( object sender, RoutedEventArgs e )
		{
			this.Close();
			return;
		}
		
		/// <summary>
		/// Event procedure for when the standard deviation mode has been checked.
		/// </summary>
		/// <param name="sender">Control which called this procedure.</param>
		/// <param name="e">Event variable.</param>
		private void stdevRadioButton_Checked( object sender, RoutedEventArgs e )
		{
			// These numbers must match the cases in initOptionValues.
			this.estimatingRepeatabilityMode = 1;
			return;
		}
		
		private void rangeRadioButton_Checked( object sender, RoutedEventArgs e )
		{
			this.estimatingRepeatabilityMode = 2;
			return;
		}
		
		private void poolRadioButton_Checked( object sender, RoutedEventArgs e )
		{
			this.estimatingRepeatabilityMode = 3;
			return;
		}

		private void confiLevelTextBox_PreviewTextInput( object sender, System.Windows.Input.TextCompositionEventArgs e )
		{
			// Rejects any typed fragment that TextboxTool.isDoubleText does not accept.
			e.Handled = !TextboxTool.isDoubleText( e.Text );
		}
		
		private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
	}
}
