<?xml version="1.0" encoding="utf-8"?>
<!-- First pass: copies a ribbon of schema 01.00 with every element and attribute taken out of its
     namespace, so that the SDK pass sees plain local names and no namespace declarations. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">

  <xsl:template match="*">
    <xsl:element name="{local-name()}">
      <xsl:apply-templates select="@*|node()" />
    </xsl:element>
  </xsl:template>

  <xsl:template match="@*">
    <xsl:attribute name="{local-name()}">
      <xsl:value-of select="." />
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="text()|comment()|processing-instruction()">
    <xsl:copy />
  </xsl:template>

</xsl:stylesheet>
