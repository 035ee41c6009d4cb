<?xml version="1.0" encoding="utf-8"?>
<!-- Second pass: writes the namespace-free ribbon in attribute form. A property element, one that
     holds non-blank text and nothing else, becomes an attribute of its parent; every other element
     is kept in order with its attributes, comments and non-blank text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8" />

  <xsl:template match="*">
    <xsl:copy>
      <xsl:copy-of select="@*" />
      <xsl:for-each select="*[not(@*|node()[not(self::text())]) and normalize-space()]">
        <xsl:attribute name="{name()}">
          <xsl:value-of select="." />
        </xsl:attribute>
      </xsl:for-each>
      <!-- Whitespace-only text is left out here: XslCompiledTransform refuses xsl:strip-space
           for an XPathDocument. -->
      <xsl:apply-templates select="node()[not(self::text()) or normalize-space()]" />
    </xsl:copy>
  </xsl:template>

  <!-- Property elements were written as attributes by their parent. -->
  <xsl:template match="*/*[not(@*|node()[not(self::text())]) and normalize-space()]" />

  <xsl:template match="comment()">
    <xsl:copy />
  </xsl:template>

</xsl:stylesheet>
