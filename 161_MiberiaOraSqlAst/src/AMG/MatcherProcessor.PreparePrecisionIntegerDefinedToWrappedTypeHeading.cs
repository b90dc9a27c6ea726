/*
 * Turns parsed Oracle SQL nodes into matcher objects, one virtual method per node kind, each
 * taking a generic compound node plus a prepare context. Every method casts the node to its
 * concrete type, builds matchers for its child fields through PrepareTypeMatcher,
 * PrepareAtomValueMatcher and PrepareOptionTypeMatcher, passing the same context down, and hands
 * them to the matching Create method on Factory. Child matchers are built left to right in the
 * order the arguments are written, before the factory call runs. Optional children that are absent
 * become a null inner matcher wrapped by PrepareOptionTypeMatcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    #region OraPrecisionIntegerDefined

    /// <summary>
    /// The single child Value is prepared recursively as a full node matcher, so whatever kind of
    /// node it holds is matched through its own Prepare method.
    /// </summary>
    public virtual IMatcher PreparePrecisionIntegerDefinedMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The direct cast throws InvalidCastException if xP is not this node type, so callers must
      // route each node to the method for its own kind; the same holds for every method below.
      var l_ast = (OraPrecisionIntegerDefined)xP;

      return this.Factory.CreateOraPrecisionIntegerDefinedMatcher(
              PrepareTypeMatcher(l_ast.Value, ctxt));
    }
    #endregion

    #region OraPrecisionIntegerUndefined

    /// <summary>
    /// No child fields are read here, so the factory call has no arguments and l_ast only serves to
    /// enforce the node type through the cast.
    /// </summary>
    public virtual IMatcher PreparePrecisionIntegerUndefinedMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraPrecisionIntegerUndefined)xP;

      return this.Factory.CreateOraPrecisionIntegerUndefinedMatcher(
              );
    }
    #endregion

    #region OraStringType

    /// <summary>
    /// Only Size is passed on, prepared as a full node matcher like Value above.
    /// </summary>
    public virtual IMatcher PrepareStringTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraStringType)xP;

      return this.Factory.CreateOraStringTypeMatcher(
              PrepareTypeMatcher(l_ast.Size, ctxt));
    }
    #endregion

    #region OraSysPrefix

    /// <summary>
    /// Like the undefined precision case, this node carries nothing to match beyond its kind.
    /// </summary>
    public virtual IMatcher PrepareSysPrefixMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraSysPrefix)xP;

      return this.Factory.CreateOraSysPrefixMatcher(
              );
    }
    #endregion

    #region OraUriType

    /// <summary>
    /// Sys is optional: with a value it is prepared as a full node matcher, without one null is
    /// passed in. The first argument here is true, while the optional keywords in the methods below
    /// pass false. TypeAlias is always present and is matched as an atom value.
    /// </summary>
    public virtual IMatcher PrepareUriTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraUriType)xP;

      return this.Factory.CreateOraUriTypeMatcher(
              PrepareOptionTypeMatcher(true, l_ast.Sys.HasValue ? PrepareTypeMatcher(l_ast.Sys.Value, ctxt) : null), 
              PrepareAtomValueMatcher(l_ast.TypeAlias, ctxt));
    }
    #endregion

    #region OraWithLocalTimeZone

    /// <summary>
    /// Three matchers in field order: the required WithOrWithoutKeyword atom, the optional Local
    /// atom, which is null when absent, and the TimeZone child node.
    /// </summary>
    public virtual IMatcher PrepareWithLocalTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWithLocalTimeZone)xP;

      return this.Factory.CreateOraWithLocalTimeZoneMatcher(
              PrepareAtomValueMatcher(l_ast.WithOrWithoutKeyword, ctxt),
              PrepareOptionTypeMatcher(false, l_ast.Local.HasValue ? PrepareAtomValueMatcher(l_ast.Local.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.TimeZone, ctxt));
    }
    #endregion

    #region OraWrappedFunctionHeading

    /// <summary>
    /// The four heading methods that follow share this exact shape. Or, REPLACE and
    /// EditionableKeyword are each optional atoms, and Name is a required child node. For example,
    /// a node where Or and REPLACE have values but EditionableKeyword has none yields two wrapped
    /// atom matchers and one option matcher wrapping null.
    /// </summary>
    public virtual IMatcher PrepareWrappedFunctionHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedFunctionHeading)xP;

      return this.Factory.CreateOraWrappedFunctionHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion

    #region OraWrappedPackageBodyHeading

    /// <summary>
    /// Same argument layout as the function heading; only the factory method and the cast type
    /// differ.
    /// </summary>
    public virtual IMatcher PrepareWrappedPackageBodyHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedPackageBodyHeading)xP;

      return this.Factory.CreateOraWrappedPackageBodyHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion

    #region OraWrappedPackageHeading

    /// <summary>
    /// Identical in shape to the package body heading above.
    /// </summary>
    public virtual IMatcher PrepareWrappedPackageHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedPackageHeading)xP;

      return this.Factory.CreateOraWrappedPackageHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion

    #region OraWrappedProcedureHeading

    /// <summary>
    /// Same optional keyword handling and Name matcher as the other wrapped headings.
    /// </summary>
    public virtual IMatcher PrepareWrappedProcedureHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedProcedureHeading)xP;

      return this.Factory.CreateOraWrappedProcedureHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion

    #region OraWrappedTypeBodyHeading

    /// <summary>
    /// Same four arguments in the same order as the other wrapped headings.
    /// </summary>
    public virtual IMatcher PrepareWrappedTypeBodyHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedTypeBodyHeading)xP;

      return this.Factory.CreateOraWrappedTypeBodyHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion

    #region OraWrappedTypeHeading

    /// <summary>
    /// Last of the heading methods, with the same layout; a change to one heading's fields needs
    /// the same change in all six.
    /// </summary>
    public virtual IMatcher PrepareWrappedTypeHeadingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var l_ast = (OraWrappedTypeHeading)xP;

      return this.Factory.CreateOraWrappedTypeHeadingMatcher(
              PrepareOptionTypeMatcher(false, l_ast.Or.HasValue ? PrepareAtomValueMatcher(l_ast.Or.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.REPLACE.HasValue ? PrepareAtomValueMatcher(l_ast.REPLACE.Value, ctxt) : null), 
              PrepareOptionTypeMatcher(false, l_ast.EditionableKeyword.HasValue ? PrepareAtomValueMatcher(l_ast.EditionableKeyword.Value, ctxt) : null), 
              PrepareTypeMatcher(l_ast.Name, ctxt));
    }
    #endregion
  }
}
