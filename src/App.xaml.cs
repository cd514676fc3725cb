using System.Windows;
using PictureWindow.Model;

namespace PictureWindow
{
	/// <summary>
	/// App.xaml の相互作用ロジック
	/// </summary>
	public partial class App : Application
	{
	}
}
