/*
 * Asks the user how they heard of the product and sends the answer to the member service. On
 * Loaded, Initiate fills SourceCombo and selects its first entry, which fires the selection
 * handler that shows OtherPanel only for the code "other". btnOk_Click checks the choice. Inside
 * the FrmLoading.PendingAction callback it sends the answer, stores the returned status in
 * XApp.SurveyInfo, calls decisionCompleted and hides the window.
 */
using CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public partial class FrmAcquisitionSource : Window
    {
        /// <summary>
        /// Survey status passed in by the caller. Only its changeTime is read, and a null object or
        /// a null time is allowed.
        /// </summary>
        private readonly MemberProductSurveyStatusDto surveyInfo;

        /// <summary>
        /// Called only after the server answers with code 200, just before the window hides.
        /// </summary>
        private readonly Action decisionCompleted;

        private bool hasSubmitted;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmAcquisitionSource(MemberProductSurveyStatusDto surveyInfo, Action decisionCompleted)
        {
            this.surveyInfo = surveyInfo;
            this.decisionCompleted = decisionCompleted;
            InitializeComponent();
            // Initiate waits for Loaded, so the combo is filled and its first item selected when
            // the window is first shown, not in the constructor.
            this.Loaded += (s, e) => Initiate();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initiate()
        {
            this.SourceCombo.ItemsSource = CommonConfig.AcquisitionSourceList;
            this.SourceCombo.DisplayMemberPath = "sourceName";
            this.SourceCombo.SelectedValuePath = "sourceCode";
            // Selecting index 0 raises SelectionChanged, so OtherPanel's visibility matches the
            // first entry from the start.
            this.SourceCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// 获取SourceCode
        /// </summary>
        private string GetSourceCode()
        {
            if (this.SourceCombo.SelectedItem != null)
            {
                var tag = CommonUtil.GetTagValue(this.SourceCombo.SelectedItem);
                return tag;
            }

            // An empty code never equals "other", so having no selection behaves like choosing an
            // ordinary source.
            return "";
        }

        #region 事件

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseWin(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.SourceCombo.SelectedItem == null)
            {
                MessageBoxX.Show("请选择获知来源".T());
                return;
            }

            var sourceCode = GetSourceCode();
            var otherStr = ChannelCombo.Text.Trim();
            if (sourceCode == "other")
            {
                if (string.IsNullOrWhiteSpace(otherStr))
                {
                    MessageBoxX.Show("请填写其它渠道来源".T());
                    return;
                }
            }
            else
            {
                // Text typed under "other" is dropped when another source is chosen. For example,
                // typing a channel and then switching source sends an empty sourceName.
                otherStr = "";
            }

            FrmLoading.PendingAction(() =>
            {
                return true;
            }, async (isSucceed) =>
            {
                if (isSucceed)
                {
                    FrmLoading.Loading(true);
                    await Task.Delay(500);
                    FrmLoading.Loading(false);

                    var apiInput = new MemberProductSurveyStatusApiInputDto();
                    apiInput.sourceCode = sourceCode;
                    apiInput.sourceName = otherStr;
                    // Reuses the changeTime from the received status when it has one; otherwise it
                    // sends the current timestamp from CommonUtil.GetTimestamp.
                    apiInput.changeTime = surveyInfo?.changeTime == null
                        ? CommonUtil.GetTimestamp()
                        : (long)surveyInfo.changeTime;

                    FrmLoading.Loading(true);
                    var resultStr = await MemberClient.MyPutProductSurveySource(apiInput);
                    FrmLoading.Loading(false);

                    var dto = resultStr.FromJson<MemberProductSurveyStatusDto>();
                    // A reply that does not parse, or that carries any code other than 200, gets
                    // the same network message and leaves the window open.
                    if (dto != null && dto.braderenResCode == 200)
                    {
                        XApp.SurveyInfo = dto;
                        decisionCompleted();
                        // Hide keeps the window object alive instead of closing it.
                        this.Hide();
                    }
                    else
                    {
                        MessageBoxX.Show("无法访问互联网,请稍后重试".T());
                    }
                }
                else
                {
                    MessageBoxX.Show(XApp.PluginChz + "未能登录,请稍后重试".T());
                }
            });
        }

        /// <summary>
        /// 选中获知来源combobox
        /// </summary>
        private void editSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.SourceCombo.SelectedItem != null)
            {
                var sourceCode = GetSourceCode();
                this.OtherPanel.Visibility = sourceCode == "other" ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                this.OtherPanel.Visibility = Visibility.Collapsed;
            }
        }

        #endregion 事件
    }
}
