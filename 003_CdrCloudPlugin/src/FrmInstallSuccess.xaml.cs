using System;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 安装成功窗口；关闭后安装程序退出
    /// </summary>
    public partial class FrmInstallSuccess : Window
    {
        public FrmInstallSuccess()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Application.Current.Shutdown();
        }
    }
}
