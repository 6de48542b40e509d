using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QI4A.Classes
{
    /// <summary>
    /// 창 안의 TextBox에 오류 표시(TextboxTool.setErrorTextBox)가 있으면, 사용자가 값을 고칠 때 표시를 지웁니다.
    /// </summary>
    public static class TextboxErrorControl
    {
        public static void MakeTextboxErrorControl(Window window)
        {
            window.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) =>
            {
                if (e.OriginalSource is TextBox textBox)
                    TextboxTool.resetErrorTextBox(textBox);
            }));
        }
    }
}
