/*
 * Reads an EventHandler element of the Dts XML namespace into a DtsxEventHandler node, and writes
 * such a node back out as XML. ReadFrom turns each attribute into a literal string and requires
 * four of them. It hands child elements to the ReadFrom method of each child's own node type, and
 * passes the embedded SQL parser only to the executables. WriteTo mirrors this: it emits the
 * attributes in a fixed order, skipping absent optional ones, then writes each child through that
 * child's own WriteTo.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Snowflake.SnowConvert.Dtsx.AST
{
  public partial class DtsxEventHandler : DtsxCompound
  {
    /// <summary>
    /// Local element name that WriteTo emits; ReadFrom does not check the name of the element it is
    /// given.
    /// </summary>
    public const string NodeName = "EventHandler";

    /// <summary>
    /// Every attribute and child is looked up in the Utils.Dts namespace, so an unqualified
    /// attribute with the same local name is treated as absent.
    /// </summary>
    public static DtsxEventHandler ReadFrom(XElement element, IScriptParser embeddedSqlParser)
    {
      var Description = element.Attribute(Utils.Dts + "Description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      // A required attribute throws only when it is missing altogether; an attribute that is
      // present with an empty value still passes.
      var DTSID = element.Attribute(Utils.Dts + "DTSID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("DTSID attribute is required");
      var CreationName = element.Attribute(Utils.Dts + "CreationName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("CreationName attribute is required");
      var ObjectName = element.Attribute(Utils.Dts + "ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var ForceExecValue = element.Attribute(Utils.Dts + "ForceExecValue")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var ExecValue = element.Attribute(Utils.Dts + "ExecValue")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var ForceExecutionResult = element.Attribute(Utils.Dts + "ForceExecutionResult")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var Disabled = element.Attribute(Utils.Dts + "Disabled")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var FailPackageOnFailure = element.Attribute(Utils.Dts + "FailPackageOnFailure")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var FailParentOnFailure = element.Attribute(Utils.Dts + "FailParentOnFailure")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var MaxErrorCount = element.Attribute(Utils.Dts + "MaxErrorCount")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var ISOLevel = element.Attribute(Utils.Dts + "ISOLevel")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var LocaleID = element.Attribute(Utils.Dts + "LocaleID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var TransactionOption = element.Attribute(Utils.Dts + "TransactionOption")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var DelayValidation = element.Attribute(Utils.Dts + "DelayValidation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var ExecValueType = element.Attribute(Utils.Dts + "ExecValueType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var EventID = element.Attribute(Utils.Dts + "EventID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var EventName = element.Attribute(Utils.Dts + "EventName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("EventName attribute is required");
      // The XML attribute is spelled refId, unlike the RefId member, and WriteTo writes it back
      // with the same spelling.
      var RefId = element.Attribute(Utils.Dts + "refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("refId attribute is required");
      // Property expressions are taken from direct children of the element, not from a wrapper
      // element.
      var PropertyExpressions = element.Elements(Utils.Dts + "PropertyExpression").Select(DtsxPropertyExpression.ReadFrom).ToArray();
      // A missing Variables element and one with no Variable children both give an empty array.
      var Variables = element.Element(Utils.Dts + "Variables")?.Elements(Utils.Dts + "Variable").Select(DtsxVariable.ReadFrom).ToArray() ?? Array.Empty<DtsxVariable>();
      var LoggingOptions = element.Element(Utils.Dts + "LoggingOptions")?.Let(DtsxLoggingOptions.ReadFrom);
      // Only the executables receive embeddedSqlParser, so any SQL embedded in the handler is
      // parsed beneath this call.
      var Executables = element.Element(Utils.Dts + "Executables")?.Let((element1) => DtsxExecutables.ReadFrom(element1, embeddedSqlParser));
      var PrecedenceConstraints = element.Element(Utils.Dts + "PrecedenceConstraints")?.Elements(Utils.Dts + "PrecedenceConstraint").Select(DtsxPrecedenceConstraint.ReadFrom).ToArray() ?? Array.Empty<DtsxPrecedenceConstraint>();
      
      // The four required values come first here, which is not the order they appear in the XML.
      return DtsxEmit.Instance.EventHandler(DTSID, CreationName, EventName, RefId, Description, ObjectName, ForceExecValue, ExecValue, ForceExecutionResult, Disabled, FailPackageOnFailure, FailParentOnFailure, MaxErrorCount, ISOLevel, LocaleID, TransactionOption, DelayValidation, ExecValueType, EventID, PropertyExpressions, Variables, LoggingOptions, Executables, PrecedenceConstraints);
    }

    public override void WriteTo(global::System.Xml.XmlWriter writer)
    {
      // Elements and attributes alike are written in the Dts namespace, matching the namespace
      // ReadFrom reads from.
      var ns = Utils.Dts.NamespaceName;
      writer.WriteStartElement(NodeName, ns);

      // An optional attribute is written only when present, so an attribute absent on input stays
      // absent on output.
      this.Description.IfSome(desc => writer.WriteAttributeString("Description", ns, desc.Value.AsString()));
      // Required literals are written unconditionally; their text comes from Value.AsString.
      writer.WriteAttributeString("DTSID", ns, this.DTSID.Value.AsString());
      writer.WriteAttributeString("CreationName", ns, this.CreationName.Value.AsString());
      this.ObjectName.IfSome(objName => writer.WriteAttributeString("ObjectName", ns, objName.Value.AsString()));
      this.ForceExecValue.IfSome(attr => writer.WriteAttributeString("ForceExecValue", ns, attr.Value.AsString()));
      this.ExecValue.IfSome(attr => writer.WriteAttributeString("ExecValue", ns, attr.Value.AsString()));
      this.ForceExecutionResult.IfSome(attr => writer.WriteAttributeString("ForceExecutionResult", ns, attr.Value.AsString()));
      this.Disabled.IfSome(attr => writer.WriteAttributeString("Disabled", ns, attr.Value.AsString()));
      this.FailPackageOnFailure.IfSome(attr => writer.WriteAttributeString("FailPackageOnFailure", ns, attr.Value.AsString()));
      this.FailParentOnFailure.IfSome(attr => writer.WriteAttributeString("FailParentOnFailure", ns, attr.Value.AsString()));
      this.MaxErrorCount.IfSome(attr => writer.WriteAttributeString("MaxErrorCount", ns, attr.Value.AsString()));
      this.ISOLevel.IfSome(attr => writer.WriteAttributeString("ISOLevel", ns, attr.Value.AsString()));
      this.LocaleID.IfSome(attr => writer.WriteAttributeString("LocaleID", ns, attr.Value.AsString()));
      this.TransactionOption.IfSome(attr => writer.WriteAttributeString("TransactionOption", ns, attr.Value.AsString()));
      this.DelayValidation.IfSome(attr => writer.WriteAttributeString("DelayValidation", ns, attr.Value.AsString()));
      this.ExecValueType.IfSome(attr => writer.WriteAttributeString("ExecValueType", ns, attr.Value.AsString()));
      this.EventID.IfSome(attr => writer.WriteAttributeString("EventID", ns, attr.Value.AsString()));
      // EventName and refId are written after all optional attributes, so attribute order on
      // output can differ from the source document.
      writer.WriteAttributeString("EventName", ns, this.EventName.Value.AsString());
      writer.WriteAttributeString("refId", ns, this.RefId.Value.AsString());

      // Property expressions are written without a container element, which matches how ReadFrom
      // finds them.
      foreach (var expression in this.PropertyExpressions)
      {
        expression.WriteTo(writer);
      }


      // The Variables wrapper is always written, even with zero variables. Input without one
      // therefore gains an empty Variables element on output.
      writer.WriteStartElement("Variables", ns);
      foreach (var variable in this.Variables)
      {
        variable.WriteTo(writer);
      }
      writer.WriteEndElement();

      // This has the same effect as the IfSome calls used for the other optional members.
      if (this.LoggingOptions.HasValue)
      {
        this.LoggingOptions.Value.WriteTo(writer);
      }

      this.Executables.IfSome(execs => execs.WriteTo(writer));


      // As with Variables, an empty PrecedenceConstraints wrapper is written when there are no
      // constraints.
      writer.WriteStartElement("PrecedenceConstraints", ns);
      foreach (var constraint in this.PrecedenceConstraints)
      {
        constraint.WriteTo(writer);
      }
      writer.WriteEndElement();


      // Closes the EventHandler element; each WriteStartElement above needs a matching end, or
      // later output nests inside the wrong element.
      writer.WriteEndElement();
    }

  }
}
