using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast;

/// <summary>
///   Node class for &lt;Encoding&gt; structures of GP dialect of Abstract Syntax Tree.
/// </summary>
public class GPEncoding
    : GPCompound
      , ISqlColumnDefinitionOption
{
    /// <summary>
    ///   Member property which stores the '<c>Encoding</c>' child of the node.
    /// </summary>
    public readonly GPKeyword Encoding;

    /// <summary>
    ///   Member property which stores the '<c>Lpar</c>' child of the node.
    /// </summary>
    public readonly SqlPunctuator Lpar;

    /// <summary>
    ///   Member property which stores the '<c>StorageParameters</c>' child of the node.
    /// </summary>
    public readonly Sequence<SqlExpr, SqlComma> StorageParameters;

    /// <summary>
    ///   Member property which stores the '<c>Rpar</c>' child of the node.
    /// </summary>
    public readonly SqlPunctuator Rpar;

    /// <summary>
    ///   Constant string giving the XML node name for the node.
    /// </summary>
    public const string NodeName = "Encoding";

    /// <summary>
    /// Created on first access to Factory and then reused; the lazy check is not locked, so two
    /// threads reading it together may each build a NodeFactory, and the last one written is kept.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Identifies GPEncoding nodes in serialized data. Changing it means data written earlier can
    /// no longer be matched to this class.
    /// </summary>
    private const long uniqueKey = 639276723827962172L;

    /// <summary>
    ///   Internal constructor for new nodes.
    /// </summary>
    internal GPEncoding(GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar)
        : this(MemberValidation(encoding, lpar, storageParameters, rpar) ? encoding : null, lpar, storageParameters, rpar, 0)
    {
    }

    /// <summary>
    /// Always returns true or throws. It is placed inside the chained constructor call so the check
    /// runs before any field is set. A null encoding is reported under NodeName rather than a
    /// member name.
    /// </summary>
    private static bool MemberValidation(GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar)
    {
        // The first null argument, checked in parameter order, decides which name the exception
        // reports. If several are null, only the earliest one is named.
        var arg = encoding == null ? NodeName
                  : lpar == null ? nameof(Lpar)
                  : storageParameters == null ? nameof(StorageParameters)
                  : rpar == null ? nameof(Rpar)
                  : null;
        if (arg != null)
        {
            throw new System.ArgumentNullException(arg, "GPEncoding must not contain null members.");
        }

        return true;
    }

    /// <summary>
    ///   Protected constructor for updated nodes.
    /// </summary>
    protected GPEncoding(GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar, int _filler)
        : base(0)
    {
        this.Encoding = encoding;
        this.Lpar = lpar;
        this.StorageParameters = storageParameters;
        this.Rpar = rpar;
    }

    /// <summary>
    ///   Factory for existing nodes.
    /// </summary>
    internal GPEncoding(GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(encoding, lpar, storageParameters, rpar) ? encoding : null, lpar, storageParameters, rpar)
    {
    }

    /// <summary>
    ///   Factory for existing nodes with known location.
    /// </summary>
    protected GPEncoding(ref LocationInfo locationInfo, GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        this.Encoding = encoding;
        this.Lpar = lpar;
        this.StorageParameters = storageParameters;
        this.Rpar = rpar;
    }

    /// <summary>
    ///   Empty constructor.
    /// </summary>
    protected GPEncoding(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    ///   Factory for invalid nodes.
    /// </summary>
    protected internal GPEncoding(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    ///   Factory for invalid nodes.
    /// </summary>
    protected internal GPEncoding(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    ///   Reconstructor.
    /// </summary>
    protected GPEncoding(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    ///   AST_CLASS property.
    /// </summary>
    protected override int AstType
    {
        get { return GPConstants.Encoding; }
    }

    /// <summary>
    ///   Child access method.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot order must match WriteChildren and the argument order used in CreateObject.
        // Slot 2 is filled by the sequence itself, so it may add several elements and separators.
        return index switch
               {
                   0 => slot.Fill(this.Encoding),
                   1 => slot.Fill(this.Lpar),
                   2 => this.StorageParameters.Fill(ref slot),
                   3 => slot.Fill(this.Rpar),
                   _ => throw new System.ArgumentException("Index out of bounds"),
               };
    }

    /// <summary>
    ///   SlotCount property.
    /// </summary>
    protected override int SlotCount
    {
        // Must equal the number of cases in GetSlot above. A larger value reaches the throwing
        // default case.
        get { return 4; }
    }

    public static Factory<GPEncoding, Builder> Factory
    {
        get { return factory == null ? factory = new NodeFactory() : factory; }
    }

    /// <summary>
    /// Only StorageParameters can be replaced here; the keyword and parentheses are reused from
    /// this node. Passing null keeps the current parameters, so this method cannot clear them. The
    /// copy is built through GPEmit, so whether it validates members depends on that call.
    /// </summary>
    public GPEncoding Copy(Sequence<SqlExpr, SqlComma>? storageParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = GPEmit.Instance.CreateEncoding(Encoding, Lpar, storageParameters ?? StorageParameters, Rpar);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    ///   Replace method.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through the replacer context, and a new node is built from the
        // results, so this node is not changed.
        return GPEmit.Instance.CreateEncoding(ctx.Apply(this.Encoding), ctx.Apply(this.Lpar), ctx.Apply(this.StorageParameters), ctx.Apply(this.Rpar));
    }

    /// <summary>
    /// Node factory class.
    /// </summary>
    private class NodeFactory : Factory<GPEncoding, Builder>
    {
        protected override GPEncoding CreateErrorNode(ref LocationInfo location)
        {
            return new GPEncoding(ref location);
        }

        protected override GPEncoding CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new GPEncoding(text);
        }

        public override Builder CreateBuilder(GPEncoding node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Serializer for the class.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPEncoding>
    {
        /// <summary>
        ///   Key for <see cref="GPEncoding"/> nodes.
        /// </summary>
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        ///   Writes the children of the node.
        /// </summary>
        protected override void WriteChildren(GPEncoding node, SerializerContext ctx)
        {
            // Write Encoding
            ctx.Write(node.Encoding);

            // Write Lpar
            ctx.Write(node.Lpar);

            // Write StorageParameters
            node.StorageParameters.Serialize(ctx);

            // Write Rpar
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// Reads children in the same order WriteChildren wrote them. It uses the filler
        /// constructor, so restored children are not null-checked.
        /// </summary>
        protected override GPEncoding CreateObject(SerializerContext ctx)
        {
            return new GPEncoding(
                (GPKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Sequence<SqlExpr, SqlComma>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                0
                );
        }
    }

    /// <summary>
    ///   The expression builder.
    /// </summary>
    public class Builder : CompoundBuilder<GPEncoding>
    {
        /// <summary>
        /// When an origin is given, the builder starts from its parameters. Without an origin,
        /// storageParameters starts as null until it is set or the sequence builder is used.
        /// </summary>
        public Builder(GPEncoding? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.storageParameters = origin.StorageParameters;
            }
        }

        public override int TypeId { get { return GPConstants.Encoding; } }


        /// <summary>
        ///   Member property to store '<c>StorageParameters</c>'.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> storageParameters;

        /// <summary>
        ///   Builder property for the store of '<c>StorageParameters</c>'.
        /// </summary>
        private SequenceBuilder<SqlExpr, SqlComma>? storageParametersBuilder;

        public SequenceBuilder<SqlExpr, SqlComma> StorageParametersBuilder
        {
            // Created on first access from the current storageParameters. Later edits made through
            // it take priority over the field when building.
            get { return storageParametersBuilder ?? (storageParametersBuilder = CreateSequenceBuilder(storageParameters)); }
        }

        public Sequence<SqlExpr, SqlComma> StorageParameters
        {
            get { return storageParameters; }
            // Setting the sequence directly drops any pending sequence builder, so edits made
            // through StorageParametersBuilder before this point are lost.
            set
            {
                storageParameters = value;
                SetModified();
                storageParametersBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, the node is copied and only the parameters can differ. Without one, a
        /// fresh node is made through GPEmit together with the builder's comments.
        /// </summary>
        protected override GPEncoding BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(storageParametersBuilder?.Build() ?? storageParameters, this.CopyTrackerToken);
            }

            try
            {
                return GPEmit.Instance.Encoding(storageParametersBuilder?.Build() ?? storageParameters, this.Comments);
            }
            catch (System.ArgumentNullException argumentNullException)
            {
                // Turns a null-member failure from node creation into the builder's missing-member
                // error.
                throw this.GetMissingMemberException(argumentNullException);
            }
        }
    }
}
