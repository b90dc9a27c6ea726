/*
 * Each method turns one Sybase SQL compound node into a matcher tree with the same shape. It casts
 * the generic ICompound to one concrete node type and builds a child matcher for each field with
 * the shared helpers. PrepareTypeMatcher handles typed children, PrepareAtomValueMatcher handles
 * atom values, PrepareCompoundSequenceTypeMatcher handles lists and PrepareOptionTypeMatcher
 * handles optional parts. It then passes those child matchers, in the node's field order, to the
 * matching Create method on Factory. Every child is prepared before its parent's factory call, and
 * ctxt is passed down unchanged, so nested nodes share one preparation context.
 */
namespace Miberia.Sybase.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage()]
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// The keyword atom and the object name are prepared left to right as C# evaluates
        /// arguments, so the first slot of CreateSyObjectNameMatcher always receives the keyword
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareObjectNameMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException when xP is any other compound type.
            // This pattern repeats in every method. A null xP passes the cast and fails only when
            // a member is read.
            global::Miberia.Sybase.Sql.Ast.SyObjectName cNode = ((global::Miberia.Sybase.Sql.Ast.SyObjectName)(xP));
            return this.Factory.CreateSyObjectNameMatcher(this.PrepareAtomValueMatcher(cNode.Keyword, ctxt), this.PrepareTypeMatcher(cNode.ObjectName, ctxt));
        }
        
        public virtual IMatcher PrepareAtLocationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyAtLocation cNode = ((global::Miberia.Sybase.Sql.Ast.SyAtLocation)(xP));
            // An at-location node contributes one typed child, the Location, so the resulting
            // matcher has exactly one sub-matcher.
            return this.Factory.CreateSyAtLocationMatcher(this.PrepareTypeMatcher(cNode.Location, ctxt));
        }
        
        public virtual IMatcher PrepareCompositePartitioningSchemeMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCompositePartitioningScheme cNode = ((global::Miberia.Sybase.Sql.Ast.SyCompositePartitioningScheme)(xP));
            // The hash scheme goes first and the range scheme second, matching the factory's
            // parameter order. If the two were swapped, each sub-matcher would be tested against
            // the wrong part of a composite scheme without any compile error, since both are plain
            // IMatcher values.
            return this.Factory.CreateSyCompositePartitioningSchemeMatcher(this.PrepareTypeMatcher(cNode.HashPartitioningScheme, ctxt), this.PrepareTypeMatcher(cNode.RangePartitioningScheme, ctxt));
        }
        
        public virtual IMatcher PrepareCurrentMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCurrent cNode = ((global::Miberia.Sybase.Sql.Ast.SyCurrent)(xP));
            // Only the keyword atom is kept for a CURRENT node, so two such nodes differ for
            // matching purposes only by that atom.
            return this.Factory.CreateSyCurrentMatcher(this.PrepareAtomValueMatcher(cNode.Keyword, ctxt));
        }
        
        public virtual IMatcher PrepareCurrentRemoteUserMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCurrentRemoteUser cNode = ((global::Miberia.Sybase.Sql.Ast.SyCurrentRemoteUser)(xP));
            // The factory takes no arguments, so this matcher depends only on the node's type. The
            // cast above is still what rejects a node of any other type.
            return this.Factory.CreateSyCurrentRemoteUserMatcher();
        }
        
        public virtual IMatcher PrepareCurrentTimestampMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCurrentTimestamp cNode = ((global::Miberia.Sybase.Sql.Ast.SyCurrentTimestamp)(xP));
            // Utc is optional. When it has a value, its atom matcher is wrapped. Otherwise null
            // goes into the option matcher. The first argument is false here, as it is everywhere
            // in this class when the inner matcher comes from PrepareAtomValueMatcher.
            return this.Factory.CreateSyCurrentTimestampMatcher(this.PrepareOptionTypeMatcher(false, cNode.Utc.HasValue ? this.PrepareAtomValueMatcher(cNode.Utc.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareHashPartitioningSchemeMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyHashPartitioningScheme cNode = ((global::Miberia.Sybase.Sql.Ast.SyHashPartitioningScheme)(xP));
            // The whole PartitionKeys collection is handed to the sequence helper as one value, so
            // ordering and length checks live there rather than here.
            return this.Factory.CreateSyHashPartitioningSchemeMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.PartitionKeys, ctxt));
        }
        
        public virtual IMatcher PrepareInDbSpaceMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyInDbSpace cNode = ((global::Miberia.Sybase.Sql.Ast.SyInDbSpace)(xP));
            // The dbspace name is a typed child, so it goes through PrepareTypeMatcher and may
            // itself expand into a nested matcher tree.
            return this.Factory.CreateSyInDbSpaceMatcher(this.PrepareTypeMatcher(cNode.DbSpaceName, ctxt));
        }
        
        public virtual IMatcher PrepareIqUniqueConstraintMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyIqUniqueConstraint cNode = ((global::Miberia.Sybase.Sql.Ast.SyIqUniqueConstraint)(xP));
            // Size is prepared as a typed child rather than an atom, so whatever node type Size
            // holds is matched structurally.
            return this.Factory.CreateSyIqUniqueConstraintMatcher(this.PrepareTypeMatcher(cNode.Size, ctxt));
        }
        
        public virtual IMatcher PrepareLastUserMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyLastUser cNode = ((global::Miberia.Sybase.Sql.Ast.SyLastUser)(xP));
            return this.Factory.CreateSyLastUserMatcher();
        }
        
        public virtual IMatcher PrepareLockMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyLock cNode = ((global::Miberia.Sybase.Sql.Ast.SyLock)(xP));
            // The lock type is kept as an atom value, so lock kinds are distinguished by that atom
            // alone.
            return this.Factory.CreateSyLockMatcher(this.PrepareAtomValueMatcher(cNode.LockType, ctxt));
        }
        
        public virtual IMatcher PreparePartitionByMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyPartitionBy cNode = ((global::Miberia.Sybase.Sql.Ast.SyPartitionBy)(xP));
            // The partition specification can be any typed child. For a composite scheme,
            // PrepareTypeMatcher recurses into a node that the method above handles.
            return this.Factory.CreateSyPartitionByMatcher(this.PrepareTypeMatcher(cNode.Specification, ctxt));
        }
        
        public virtual IMatcher PreparePartitionSubpartitionOptionMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyPartitionSubpartitionOption cNode = ((global::Miberia.Sybase.Sql.Ast.SyPartitionSubpartitionOption)(xP));
            // The keyword atom comes first, then the partitions list as one sequence matcher,
            // which gives two factory arguments in total.
            return this.Factory.CreateSyPartitionSubpartitionOptionMatcher(this.PrepareAtomValueMatcher(cNode.Keyword, ctxt), this.PrepareCompoundSequenceTypeMatcher(cNode.Partitions, ctxt));
        }
        
        public virtual IMatcher PreparePartitionElementMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyPartitionElement cNode = ((global::Miberia.Sybase.Sql.Ast.SyPartitionElement)(xP));
            // Both the partition name and its InDbspace are required typed children here, unlike
            // the range declaration below, where the dbspace is optional.
            return this.Factory.CreateSyPartitionElementMatcher(this.PrepareTypeMatcher(cNode.PartitionName, ctxt), this.PrepareTypeMatcher(cNode.InDbspace, ctxt));
        }
        
        public virtual IMatcher PrepareRangePartitionDeclarationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyRangePartitionDeclaration cNode = ((global::Miberia.Sybase.Sql.Ast.SyRangePartitionDeclaration)(xP));
            // InDbSpace is optional and holds a typed node, so the flag is true. For a declaration
            // without an IN dbspace clause, the third argument becomes
            // PrepareOptionTypeMatcher(true, null), while the name and constant are still prepared
            // as usual.
            return this.Factory.CreateSyRangePartitionDeclarationMatcher(this.PrepareTypeMatcher(cNode.PartitionName, ctxt), this.PrepareTypeMatcher(cNode.Constant, ctxt), this.PrepareOptionTypeMatcher(true, cNode.InDbSpace.HasValue ? this.PrepareTypeMatcher(cNode.InDbSpace.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareRangePartitioningSchemeMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyRangePartitioningScheme cNode = ((global::Miberia.Sybase.Sql.Ast.SyRangePartitioningScheme)(xP));
            // The column name is a single typed child. The range declarations are a sequence, and
            // each element is expected to reach PrepareRangePartitionDeclarationMatcher through
            // the helpers.
            return this.Factory.CreateSyRangePartitioningSchemeMatcher(this.PrepareTypeMatcher(cNode.ColumnName, ctxt), this.PrepareCompoundSequenceTypeMatcher(cNode.RangePartitionDeclarations, ctxt));
        }
        
        public virtual IMatcher PrepareRLVMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyRLV cNode = ((global::Miberia.Sybase.Sql.Ast.SyRLV)(xP));
            // The enable or disable keyword is the only field kept for this node.
            return this.Factory.CreateSyRLVMatcher(this.PrepareAtomValueMatcher(cNode.EnableDisabledKeyword, ctxt));
        }
        
        public virtual IMatcher PrepareWithTableOptionMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyWithTableOption cNode = ((global::Miberia.Sybase.Sql.Ast.SyWithTableOption)(xP));
            // The table options are matched as one ordered sequence, so the helper decides how
            // option lists are compared.
            return this.Factory.CreateSyWithTableOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.Options, ctxt));
        }
        
        public virtual IMatcher PrepareCreateVariableMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCreateVariable cNode = ((global::Miberia.Sybase.Sql.Ast.SyCreateVariable)(xP));
            // Four arguments are built: the name, the data type, the optional Equals atom (flag
            // false) and the optional DefaultValue node (flag true). A variable declared with only
            // a name and type yields two filled slots and two option matchers wrapping null.
            return this.Factory.CreateSyCreateVariableMatcher(this.PrepareTypeMatcher(cNode.VariableName, ctxt), this.PrepareTypeMatcher(cNode.DataType, ctxt), this.PrepareOptionTypeMatcher(false, cNode.Equals.HasValue ? this.PrepareAtomValueMatcher(cNode.Equals.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, cNode.DefaultValue.HasValue ? this.PrepareTypeMatcher(cNode.DefaultValue.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareDropVariableMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyDropVariable cNode = ((global::Miberia.Sybase.Sql.Ast.SyDropVariable)(xP));
            // A single sequence matcher covers all names listed after the drop.
            return this.Factory.CreateSyDropVariableMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.VariableNames, ctxt));
        }
        
        public virtual IMatcher PrepareByteOrderMarkMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyByteOrderMark cNode = ((global::Miberia.Sybase.Sql.Ast.SyByteOrderMark)(xP));
            // The loading options from here down each keep one field. An atom is used for on/off
            // style settings and a typed child for literals.
            return this.Factory.CreateSyByteOrderMarkMatcher(this.PrepareAtomValueMatcher(cNode.OnOff, ctxt));
        }
        
        public virtual IMatcher PrepareCommentsIntroducedByMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCommentsIntroducedBy cNode = ((global::Miberia.Sybase.Sql.Ast.SyCommentsIntroducedBy)(xP));
            // The comment prefix is a typed child, so the literal node's own structure takes part
            // in matching.
            return this.Factory.CreateSyCommentsIntroducedByMatcher(this.PrepareTypeMatcher(cNode.CommentPrefix, ctxt));
        }
        
        public virtual IMatcher PrepareDelimitedByMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyDelimitedBy cNode = ((global::Miberia.Sybase.Sql.Ast.SyDelimitedBy)(xP));
            // The delimiter literal is wrapped through PrepareTypeMatcher, just like the quote,
            // row-delimiter and skip literals further down.
            return this.Factory.CreateSyDelimitedByMatcher(this.PrepareTypeMatcher(cNode.LiteralExpr, ctxt));
        }
        
        public virtual IMatcher PrepareEncodingMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyEncoding cNode = ((global::Miberia.Sybase.Sql.Ast.SyEncoding)(xP));
            // The encoding value is treated as a typed node, not an atom.
            return this.Factory.CreateSyEncodingMatcher(this.PrepareTypeMatcher(cNode.EncodingValue, ctxt));
        }
        
        public virtual IMatcher PrepareEscapeCharacterMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyEscapeCharacter cNode = ((global::Miberia.Sybase.Sql.Ast.SyEscapeCharacter)(xP));
            return this.Factory.CreateSyEscapeCharacterMatcher(this.PrepareTypeMatcher(cNode.Literal, ctxt));
        }
        
        public virtual IMatcher PrepareEscapesMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyEscapes cNode = ((global::Miberia.Sybase.Sql.Ast.SyEscapes)(xP));
            // This follows the same on/off atom pattern as the byte-order-mark, hexadecimal and
            // quotes settings.
            return this.Factory.CreateSyEscapesMatcher(this.PrepareAtomValueMatcher(cNode.OnOff, ctxt));
        }
        
        public virtual IMatcher PrepareFormatMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyFormat cNode = ((global::Miberia.Sybase.Sql.Ast.SyFormat)(xP));
            // TextBcp is an atom, so the chosen format is matched by that atom's value.
            return this.Factory.CreateSyFormatMatcher(this.PrepareAtomValueMatcher(cNode.TextBcp, ctxt));
        }
        
        public virtual IMatcher PrepareHexadecimalOnOffMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyHexadecimalOnOff cNode = ((global::Miberia.Sybase.Sql.Ast.SyHexadecimalOnOff)(xP));
            return this.Factory.CreateSyHexadecimalOnOffMatcher(this.PrepareAtomValueMatcher(cNode.OnOff, ctxt));
        }
        
        public virtual IMatcher PrepareQuoteMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyQuote cNode = ((global::Miberia.Sybase.Sql.Ast.SyQuote)(xP));
            return this.Factory.CreateSyQuoteMatcher(this.PrepareTypeMatcher(cNode.Literal, ctxt));
        }
        
        public virtual IMatcher PrepareQuotesMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyQuotes cNode = ((global::Miberia.Sybase.Sql.Ast.SyQuotes)(xP));
            // Quotes (plural) keeps an on/off atom, while Quote above keeps a literal node, so the
            // two produce different matcher shapes.
            return this.Factory.CreateSyQuotesMatcher(this.PrepareAtomValueMatcher(cNode.OnOff, ctxt));
        }
        
        public virtual IMatcher PrepareRowDelimitedByMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyRowDelimitedBy cNode = ((global::Miberia.Sybase.Sql.Ast.SyRowDelimitedBy)(xP));
            return this.Factory.CreateSyRowDelimitedByMatcher(this.PrepareTypeMatcher(cNode.Literal, ctxt));
        }
        
        public virtual IMatcher PrepareSkipMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SySkip cNode = ((global::Miberia.Sybase.Sql.Ast.SySkip)(xP));
            // The skip literal is prepared as a typed child, the same way as the delimiter and
            // quote literals.
            return this.Factory.CreateSySkipMatcher(this.PrepareTypeMatcher(cNode.Literal, ctxt));
        }
        
        public virtual IMatcher PrepareStripMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyStrip cNode = ((global::Miberia.Sybase.Sql.Ast.SyStrip)(xP));
            // The strip mode is an atom value.
            return this.Factory.CreateSyStripMatcher(this.PrepareAtomValueMatcher(cNode.Mode, ctxt));
        }
        
        public virtual IMatcher PrepareContainsExpressionMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyContainsExpression cNode = ((global::Miberia.Sybase.Sql.Ast.SyContainsExpression)(xP));
            // All items of the contains expression are matched as one ordered sequence.
            return this.Factory.CreateSyContainsExpressionMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.Items, ctxt));
        }
        
        public virtual IMatcher PrepareDmlTableFactorMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyDmlTableFactor cNode = ((global::Miberia.Sybase.Sql.Ast.SyDmlTableFactor)(xP));
            // Options is read through a cast to SqlTableFactor, which selects the member as
            // declared on that type. That cast throws if the node is not a SqlTableFactor. The
            // source and version name are prepared first, then the options sequence.
            return this.Factory.CreateSyDmlTableFactorMatcher(this.PrepareTypeMatcher(cNode.DmlTableFactorSource, ctxt), this.PrepareTypeMatcher(cNode.TableVersionName, ctxt), this.PrepareCompoundSequenceTypeMatcher(((global::Miberia.AnsiSql.AST.SqlTableFactor)(cNode)).Options, ctxt));
        }
        
        public virtual IMatcher PrepareForceIndexMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyForceIndex cNode = ((global::Miberia.Sybase.Sql.Ast.SyForceIndex)(xP));
            // Only the index name is kept, as a typed child.
            return this.Factory.CreateSyForceIndexMatcher(this.PrepareTypeMatcher(cNode.IndexName, ctxt));
        }
        
        public virtual IMatcher PrepareKeyJoinMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyKeyJoin cNode = ((global::Miberia.Sybase.Sql.Ast.SyKeyJoin)(xP));
            // This is a marker node with no children, so the factory call takes no arguments. The
            // same holds for the none-version, console, client and debug-only nodes below.
            return this.Factory.CreateSyKeyJoinMatcher();
        }
        
        public virtual IMatcher PrepareNoneTableVersionNameMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyNoneTableVersionName cNode = ((global::Miberia.Sybase.Sql.Ast.SyNoneTableVersionName)(xP));
            return this.Factory.CreateSyNoneTableVersionNameMatcher();
        }
        
        public virtual IMatcher PrepareOldFinalTableVersionNameMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyOldFinalTableVersionName cNode = ((global::Miberia.Sybase.Sql.Ast.SyOldFinalTableVersionName)(xP));
            // There are four optional slots, alternating between atom and typed children: Old
            // (false), AsClause (true), Final (false), AsClause2 (true). A node with only FINAL
            // and its AS clause yields (false, null), (true, null), (false, finalAtom) and (true,
            // asClause2Matcher), in that order.
            return this.Factory.CreateSyOldFinalTableVersionNameMatcher(this.PrepareOptionTypeMatcher(false, cNode.Old.HasValue ? this.PrepareAtomValueMatcher(cNode.Old.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, cNode.AsClause.HasValue ? this.PrepareTypeMatcher(cNode.AsClause.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, cNode.Final.HasValue ? this.PrepareAtomValueMatcher(cNode.Final.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, cNode.AsClause2.HasValue ? this.PrepareTypeMatcher(cNode.AsClause2.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareOpenStringTableFactorMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyOpenStringTableFactor cNode = ((global::Miberia.Sybase.Sql.Ast.SyOpenStringTableFactor)(xP));
            // Eight arguments are built in the factory's order: the FileValue atom, the string
            // expression, the optional Table atom (flag false), the optional TableName node (flag
            // true), the columns sequence, the optional ScanningOption node (flag true), the
            // correlation name and the options sequence. When the scanning option is present, it
            // recurses into PrepareScanningOptionMatcher through PrepareTypeMatcher.
            return this.Factory.CreateSyOpenStringTableFactorMatcher(this.PrepareAtomValueMatcher(cNode.FileValue, ctxt), this.PrepareTypeMatcher(cNode.StringExpression, ctxt), this.PrepareOptionTypeMatcher(false, cNode.Table.HasValue ? this.PrepareAtomValueMatcher(cNode.Table.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, cNode.TableName.HasValue ? this.PrepareTypeMatcher(cNode.TableName.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(cNode.Columns, ctxt), this.PrepareOptionTypeMatcher(true, cNode.ScanningOption.HasValue ? this.PrepareTypeMatcher(cNode.ScanningOption.Value, ctxt) : null), this.PrepareTypeMatcher(cNode.AsCorrelationName, ctxt), this.PrepareCompoundSequenceTypeMatcher(cNode.Options, ctxt));
        }
        
        public virtual IMatcher PrepareScanningOptionMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyScanningOption cNode = ((global::Miberia.Sybase.Sql.Ast.SyScanningOption)(xP));
            // The scan options are kept as one sequence matcher, and this is what the open-string
            // factor's optional scanning slot expands into.
            return this.Factory.CreateSyScanningOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.ScanOptions, ctxt));
        }
        
        public virtual IMatcher PrepareMessageClientDestinationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageClientDestination cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageClientDestination)(xP));
            return this.Factory.CreateSyMessageClientDestinationMatcher();
        }
        
        public virtual IMatcher PrepareMessageClientTypeMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageClientType cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageClientType)(xP));
            // The message type is kept as an atom.
            return this.Factory.CreateSyMessageClientTypeMatcher(this.PrepareAtomValueMatcher(cNode.MessageType, ctxt));
        }
        
        public virtual IMatcher PrepareMessageConsoleDestinationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageConsoleDestination cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageConsoleDestination)(xP));
            return this.Factory.CreateSyMessageConsoleDestinationMatcher();
        }
        
        public virtual IMatcher PrepareMessageDebugOnlyMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageDebugOnly cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageDebugOnly)(xP));
            return this.Factory.CreateSyMessageDebugOnlyMatcher();
        }
        
        public virtual IMatcher PrepareMessageDestinationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageDestination cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageDestination)(xP));
            // The destination type is required. DebugOnly is an optional typed child, so a
            // destination without it yields PrepareOptionTypeMatcher(true, null) in the second
            // slot.
            return this.Factory.CreateSyMessageDestinationMatcher(this.PrepareTypeMatcher(cNode.MessageDestinationType, ctxt), this.PrepareOptionTypeMatcher(true, cNode.DebugOnly.HasValue ? this.PrepareTypeMatcher(cNode.DebugOnly.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareMessageLogDestinationMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageLogDestination cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageLogDestination)(xP));
            // LogType is the only field and is optional. Because it is an atom, absent and present
            // cases both go through PrepareOptionTypeMatcher with flag false.
            return this.Factory.CreateSyMessageLogDestinationMatcher(this.PrepareOptionTypeMatcher(false, cNode.LogType.HasValue ? this.PrepareAtomValueMatcher(cNode.LogType.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareMessageStatementMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyMessageStatement cNode = ((global::Miberia.Sybase.Sql.Ast.SyMessageStatement)(xP));
            // The expressions sequence comes first, then two optional typed children, MessageType
            // and Destination, each with flag true. A message statement with only expressions
            // produces a sequence matcher plus two option matchers wrapping null.
            return this.Factory.CreateSyMessageStatementMatcher(this.PrepareCompoundSequenceTypeMatcher(cNode.Expressions, ctxt), this.PrepareOptionTypeMatcher(true, cNode.MessageType.HasValue ? this.PrepareTypeMatcher(cNode.MessageType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, cNode.Destination.HasValue ? this.PrepareTypeMatcher(cNode.Destination.Value, ctxt) : null));
        }
        
        public virtual IMatcher PrepareCommentOnForeignKeyMatcher(global::Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            global::Miberia.Sybase.Sql.Ast.SyCommentOnForeignKey cNode = ((global::Miberia.Sybase.Sql.Ast.SyCommentOnForeignKey)(xP));
            // Only the object name of the foreign-key comment is kept, as a typed child.
            return this.Factory.CreateSyCommentOnForeignKeyMatcher(this.PrepareTypeMatcher(cNode.ObjectName, ctxt));
        }
    }
}
