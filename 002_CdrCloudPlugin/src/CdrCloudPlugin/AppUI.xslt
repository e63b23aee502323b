<?xml version="1.0" encoding="utf-8"?>
<!-- Registers the add-on's dockable panel: the host creates CdrCloudPlugin.MainWindow as its content. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:frmwrk="Corel Framework Data" exclude-result-prefixes="frmwrk">
  <xsl:output method="xml" encoding="UTF-8" indent="yes"/>

  <frmwrk:uiconfig>
    <frmwrk:applicationInfo userConfiguration="true"/>
  </frmwrk:uiconfig>

  <xsl:template match="node()|@*">
    <xsl:copy>
      <xsl:apply-templates select="node()|@*"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="uiConfig/items">
    <xsl:copy>
      <xsl:apply-templates select="node()|@*"/>
      <itemData guid="5b1a4c1e-2f0d-4c53-9a61-7d2f3e8c9b10" type="wpfhost"
                hostedType="Addons\CdrCloudPlugin\D76FEFD27BC84FBD90483B30E9BD7230.dll,CdrCloudPlugin.MainWindow"
                enable="true"/>
      <itemData guid="c3f7a9d2-4e61-4b8a-9f05-2d6e8b1a7c34" type="checkButton" userCaption="CdrCloudPlugin"
                dynamicCategory="2cc24a3e-fe24-4708-9a74-9c75406eebcd"
                check="*Docker('8e4d2a77-63c1-4f0b-b5d2-1c9a0e6f4a23')" enable="true"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="uiConfig/dockers">
    <xsl:copy>
      <xsl:apply-templates select="node()|@*"/>
      <dockerData guid="8e4d2a77-63c1-4f0b-b5d2-1c9a0e6f4a23" userCaption="CdrCloudPlugin" wantReturn="true" focusStyle="noThrow">
        <container>
          <item dock="fill" margin="0,0,0,0" guidRef="5b1a4c1e-2f0d-4c53-9a61-7d2f3e8c9b10"/>
        </container>
      </dockerData>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
