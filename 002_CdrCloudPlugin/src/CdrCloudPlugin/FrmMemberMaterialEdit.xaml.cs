/*
 * Editor for one material record. The record and refresh action are readonly, so only the
 * constructor can set them.
 */
using System;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;

namespace CdrCloudPlugin
{
    public partial class FrmMemberMaterialEdit : Window
    {
        private readonly MemberMaterialDto material;
        private readonly Action refreshDelegate;
    }
}
