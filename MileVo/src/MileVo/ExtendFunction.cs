using System;

namespace MileVo
{
    /// <summary>
    /// Holds the chosen extended-function mode for binding. The constructor sets program mode, so a
    /// new instance always starts in program mode.
    /// </summary>
    public class ExtendFunction : NotificationBase
    {
        /// <summary>
        /// 拡張機能モードの設定
        /// </summary>
        private EXTEND_FUNCTION mode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtendFunction()
        {
            // 初期表示はプログラムモードとする
            Mode = EXTEND_FUNCTION.program;
        }
        /// <summary>
        /// 拡張機能モードの設定の項取得・設定
        /// Modeの項を更新するとデータが更新されたイベントが発生
        /// </summary>
        public EXTEND_FUNCTION Mode
        {
            get => mode;
            // The string passed here is the property's own name. Keep the two in step if the
            // property is ever renamed.
            set => this.setValue(ref mode, value, true, "Mode");
        }
    }

    /// <summary>
    ///　拡張機能状態変換処理
    /// </summary>
    public class ExtandConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// 拡張機能状態からRadioButtonの状態を返す
        /// </summary>
        /// <param name="value">拡張機能状態</param>
        /// <param name="targetType">RadioButtonの設定状態</param>
        /// <param name="parameter">設定するボタンの状態</param>
        /// <param name="culture">null</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 拡張機能状態がパラメータと同じならばtrueを、異なる場合はfalseを返す
            return (EXTEND_FUNCTION)value == (EXTEND_FUNCTION)Enum.Parse(typeof(EXTEND_FUNCTION), parameter.ToString());
        }

        /// <summary>
        /// RadioButtonの状態から拡張機能状態を返す
        /// </summary>
        /// <param name="value">RadioButtonの設定状態</param>
        /// <param name="targetType">拡張機能状態</param>
        /// <param name="parameter">設定された現在のボタンの状態</param>
        /// <param name="culture">null</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any button turning off gives program mode, not the button's own mode. The cast
            // throws if the bound value is not a bool. Enum.Parse below throws if the parameter
            // text names no EXTEND_FUNCTION member.
            if (!(bool)value)
            {
                // falseである場合はプログラムモードに設定する
                return EXTEND_FUNCTION.program;

            }

            // PARAMETERに応じたEXTEND_FUNCTIONを返す
            return Enum.Parse(typeof(EXTEND_FUNCTION), parameter.ToString());
        }
    }
}
