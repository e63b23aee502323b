/*
 * Editor for one customer record. The record and the refresh action are readonly, so only the
 * constructor can set them.
 */
using System;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;

namespace CdrCloudPlugin
{
    public partial class FrmMemberCustomerEdit : Window
    {
        private readonly MemberCustomerDto customer;
        private readonly Action refreshDelegate;
    }
}
