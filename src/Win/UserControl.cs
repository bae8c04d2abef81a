namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 查询条件单选框，其 CheckedChanged 由 FrmQueryConditionInput 转为 RadioButtonCheckedChanged。
	/// </summary>
	public class MyRadioButton : System.Windows.Forms.RadioButton
	{
	}

	/// <summary>
	/// 查询条件数值框。
	/// </summary>
	public class HNumericUpDown : System.Windows.Forms.NumericUpDown
	{
	}
}
