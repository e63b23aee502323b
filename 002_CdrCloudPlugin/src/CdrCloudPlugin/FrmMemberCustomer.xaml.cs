/*
 * Window for customer records. It keeps the fetched customers in a list that starts empty.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmMemberCustomer.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMemberCustomer : Window
    {
        private List<MemberCustomerDto> customers = new List<MemberCustomerDto>();
    }
}
