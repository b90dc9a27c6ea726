/*
 * Represents an Oracle session option, "SET" followed by a list of assignment expressions, as an
 * immutable syntax-tree node whose only child is that list. Constructors reject a null list,
 * except on the error-node and deserialization paths. GetSlot hands the whole list to generic tree
 * code through the sequence's own Fill. Copies and replacements are rebuilt through OraEmit, and
 * the nested Serializer writes and reads the list. The Builder lets callers either assign a
 * finished list or edit one through a lazily created sequence builder.
 */
namespace Miberia.Ora.Sql.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

/// <summary>
/// Implements the production 'ParameterAssignOption' of the 'Oracle' grammar.
/// </summary>
///<remarks>
///Production: ParameterAssignOption → SET CLAUSE_LIST:Sequence
///</remarks>
public class OraParameterAssignOption : OraAlterSessionSetClauseOption {

    /// <summary>
    /// The only child, at slot 0. It is null on error nodes, or when an unchecked constructor
    /// received null.
    /// </summary>
    public readonly Sequence<SqlExpr> SetClauseList;

    /// <summary>
    /// The production's name.
    /// </summary>
    public const string NodeName = "ParameterAssignOption";

    static NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key, which ties serialized data to this node type.
    /// </summary>
    const long uniqueKey = 639276723778200487L;

    /// <summary>
    /// The list is validated inside the chained call's argument, so a null list throws
    /// ArgumentNullException naming "SetClauseList" before the base constructor runs. An empty list
    /// passes the check.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [ExcludeFromCodeCoverage]
    internal OraParameterAssignOption(Sequence<SqlExpr> setClauseList)
        : this(
        memberValidation(setClauseList) ? setClauseList : null, 0)
        {}
    [ExcludeFromCodeCoverage]
    static bool memberValidation(Sequence<SqlExpr> setClauseList) {
        string param = setClauseList == null ? "SetClauseList" : null;
        if (param != null) {
            throw new System.ArgumentNullException(param, "OraParameterAssignOption must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// The unused int sets this unchecked overload apart from the validating one that takes the
    /// same list; Serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraParameterAssignOption(Sequence<SqlExpr> setClauseList, int __filler) : base(0) {
        this.SetClauseList = setClauseList;
    }

    /// <summary>
    /// Does the same null check as the first constructor, but the base receives the given source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraParameterAssignOption(Sequence<SqlExpr> setClauseList, ref LocationInfo locationInfo) 
    : this(ref locationInfo, memberValidation(setClauseList) ? setClauseList : null) 
    {}
    [ExcludeFromCodeCoverage]
    protected OraParameterAssignOption(ref LocationInfo locationInfo, Sequence<SqlExpr> setClauseList) : base(ref locationInfo, false) {
        this.SetClauseList = setClauseList;
    }

    [ExcludeFromCodeCoverage]
    protected OraParameterAssignOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal OraParameterAssignOption(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node: the base is marked as an error and SetClauseList stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraParameterAssignOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected OraParameterAssignOption(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ParameterAssignOption; } }

    /// <summary>
    /// The single slot is filled by the sequence itself, so the return value is whatever Fill
    /// reports for the list. Any index other than 0 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return this.SetClauseList.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OraParameterAssignOption, Builder> Factory 
    { get {
        if(factory == null) {
            factory = new NodeFactory();
        }
        return factory;
    }}

    /// <summary>
    /// A null argument keeps the current list: Copy() duplicates the node as it is, Copy(newList)
    /// swaps in the new list, and passing null can never clear the list. TrackCopy then links the
    /// copy to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraParameterAssignOption Copy(Sequence<SqlExpr> setClauseList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        OraParameterAssignOption copy = OraEmit.Instance.CreateParameterAssignOption(setClauseList ?? this.SetClauseList);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// The whole list goes through the replacer context before OraEmit builds the replacement node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return OraEmit.Instance.CreateParameterAssignOption(ctx.Apply<SqlExpr>(this.SetClauseList));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraParameterAssignOption, Builder> {
        protected override OraParameterAssignOption CreateErrorNode(ref LocationInfo location) {
            return new OraParameterAssignOption(ref location);
        }

        protected override OraParameterAssignOption CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraParameterAssignOption(text);
        }

        public override Builder CreateBuilder(OraParameterAssignOption node) {
            return new Builder(node); 
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraParameterAssignOption> {
        public override long Key {  get { return uniqueKey; } }

        /// <summary>
        /// Writing is delegated to the sequence, which pairs with Sequence&lt;SqlExpr&gt;.Read in
        /// CreateObject. That list is passed to the unchecked constructor.
        /// </summary>
        protected override void WriteChildren(OraParameterAssignOption node, SerializerContext ctx) {
            node.SetClauseList.Serialize(ctx);
        }

        protected override OraParameterAssignOption CreateObject(SerializerContext ctx) {
            return new OraParameterAssignOption(Sequence<SqlExpr>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Builder for nodes of type ParameterAssignOption. This node is part of the Oracle grammar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraParameterAssignOption> {
        
        /// <summary>
        /// The plainly assigned list, seeded from the origin. It is used at build time only when no
        /// sequence builder exists.
        /// </summary>
        private Sequence<SqlExpr> setClauseList;
        

        /// <summary>
        /// Created on demand from setClauseList. Once it exists, its built result takes precedence
        /// over setClauseList.
        /// </summary>
        private SequenceBuilder<SqlExpr> setClauseListBuilder;
        
        public Builder(OraParameterAssignOption origin = null) : base(origin) {
            if(origin != null) {
                this.setClauseList = origin.SetClauseList;
            }
        }

        public override int TypeId {
            get {
                return OraConstants.ParameterAssignOption;
            }
        }

        /// <summary>
        /// The first access creates the sequence builder from the list as it stands, so edits made
        /// through it start from the origin's items.
        /// </summary>
        public SequenceBuilder<SqlExpr> SetClauseListBuilder {
            get {
                return setClauseListBuilder ?? (setClauseListBuilder = this.CreateSequenceBuilder(this.setClauseList));
            }
        }
        
        /// <summary>
        /// Represents the production's slot :TADASequence&lt;SqlExpr&gt;: CommaList(AssignmentExpr).
        /// </summary>
        public Sequence<SqlExpr> SetClauseList {
            get {
                return setClauseList;
            }
            // Dropping the sequence builder makes the assigned value win at build time. For
            // example, edits made through SetClauseListBuilder are discarded if a new list is
            // assigned afterwards.
            set {
                setClauseList = value;
                this.SetModified();
                setClauseListBuilder = null;
            }
        }
        
        /// <summary>
        /// The list comes from the sequence builder if one was created, and otherwise from the
        /// assigned field. With an origin, the origin is copied with that list, and a null list
        /// keeps the origin's own. Without one, a new node is emitted and any ArgumentNullException
        /// becomes the builder's missing-member exception.
        /// </summary>
        protected override OraParameterAssignOption BuildImpl() {
            if(Origin != null)
                return Origin.Copy(this.setClauseListBuilder?.Build() ?? setClauseList, this.CopyTrackerToken);

            try {
                return OraEmit.Instance.ParameterAssignOption(this.setClauseListBuilder?.Build() ?? setClauseList);
            } catch(System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
