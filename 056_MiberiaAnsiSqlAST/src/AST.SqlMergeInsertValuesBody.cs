/*
 * Defines the syntax tree node for the values body of a MERGE insert: an optional keyword, a
 * parenthesised, comma-separated list of expressions, and the two parentheses. Validating
 * constructors reject null parentheses or arguments and delegate to protected constructors that
 * store the fields, while the error constructors leave the fields unset. GetSlot exposes four
 * slots in declaration order, and the Serializer writes and reads in that same order. Copy and the
 * Builder let callers toggle the keyword and replace the arguments, but both keep the original
 * parentheses.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Node represents merge insert body with values.
/// </summary>
public class SqlMergeInsertValuesBody : SqlMergeInsertBaseBody
{
    #region Public members

    /// <summary>
    /// DEFAULT VALUES.
    /// </summary>
    public readonly Option<SqlKeyword> Values;
    /// <summary>
    /// L_par.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Query arguments.
    /// </summary>
    public readonly Sequence<SqlExpr, SqlComma> Arguments;
    /// <summary>
    /// R_par.
    /// </summary>
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Name of the node.
    /// </summary>
    public const string NodeName = "MergeInsertValuesBody";

    #endregion Public members

    #region Factory infrastructure

    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723486046875L;

    /// <summary>
    /// Values is not checked because it is optional. The check runs inside the constructor
    /// initializers for the same reason as in SqlMergeInsertSpecification, and the default branch
    /// in the callers is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> arguments, SqlPunctuator rpar)
    {
        if (lpar == null)
            throw new ArgumentNullException("Lpar", "SqlMergeInsertValuesBody must not contain null members.");
        if (arguments == null)
            throw new ArgumentNullException("Arguments", "SqlMergeInsertValuesBody must not contain null members.");
        if (rpar == null)
            throw new ArgumentNullException("Rpar", "SqlMergeInsertValuesBody must not contain null members.");
        return true;
    }
    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertValuesBody(Option<SqlKeyword> values, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> arguments, SqlPunctuator rpar) : this(MemberValidation(lpar, arguments, rpar) ? values : default, lpar, arguments, rpar, 0) { }

    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertValuesBody(Option<SqlKeyword> values, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> arguments, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, arguments, rpar) ? values : default, lpar, arguments, rpar) { }

    /// <summary>
    /// The int filler gives this storing constructor a signature distinct from the validating
    /// internal one. The Serializer uses it, so deserialized members skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertValuesBody(Option<SqlKeyword> values,SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> arguments, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        Values = values;
        Lpar = lpar;
        Arguments = arguments;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertValuesBody(ref LocationInfo locationInfo, Option<SqlKeyword> values, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> arguments, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        Values = values;
        Lpar = lpar;
        Arguments = arguments;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertValuesBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlMergeInsertValuesBody(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// This error node has its error flag set; Values, Lpar, Arguments and Rpar stay default, so
    /// Arguments may be null on such a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlMergeInsertValuesBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertValuesBody(PlainAtom node)
        : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.MergeInsertValuesBody; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots follow declaration order, with the optional keyword at index 0 filled through its
        // Option. Indexes past 3 throw, in line with SlotCount.
        switch (index)
        {
            case 0: return Values.Fill(ref slot);
            case 1: return slot.Fill(Lpar);
            case 2: return Arguments.Fill(ref slot);
            case 3: return slot.Fill(Rpar);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 4; }
    }

    /// <summary>
    /// Gets the factory to create and manipulate compounds ofMergeInsertValuesBody type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlMergeInsertValuesBody, SqlMergeInsertValuesBody.Builder> Factory => factory ?? (factory = new NodeFactory());

    #endregion Factory infrastructure

    #region Node functionality
    /// <summary>
    /// Creates new SqlMergeInsertValuesBody node as copy of current one with modifications.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeInsertValuesBody Copy(bool? values = default, Sequence<SqlExpr, SqlComma> arguments = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The values parameter works as a three-way switch: null keeps the current Values option,
        // true puts Keyword.Values in it, and false empties it. For example, on a node that has
        // the keyword, Copy(values: false) yields a body without the keyword but with the same
        // parentheses and arguments. A null arguments keeps the current sequence, and Lpar and
        // Rpar are never replaced.
        var tmp = SqlEmit.Instance.CreateMergeInsertValuesBody(values != null ? values.Value ? (SqlKeyword)Keyword.Values : (Option<SqlKeyword>)Option.Empty : Values, Lpar, arguments ?? Arguments, Rpar);
        
        TrackCopy(tmp, trackerTokenSource);
		return tmp;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, including the parentheses, passes through ctx.Apply, unlike in Copy, which
        // cannot change the parentheses.
        return SqlEmit.Instance.CreateMergeInsertValuesBody(ctx.Apply(Values), ctx.Apply(Lpar), ctx.Apply(Arguments), ctx.Apply(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlMergeInsertValuesBody, SqlMergeInsertValuesBody.Builder>
    {
        protected override SqlMergeInsertValuesBody CreateErrorNode(ref LocationInfo location)
        {
            return new SqlMergeInsertValuesBody(ref location);
        }

        protected override SqlMergeInsertValuesBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlMergeInsertValuesBody(text);
        }

        public override SqlMergeInsertValuesBody.Builder CreateBuilder(SqlMergeInsertValuesBody node)
        {
            return new SqlMergeInsertValuesBody.Builder(node);
        }
    }
    #endregion Node functionality

    #region Builder
    /// <summary>
    /// Builder for class .
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlMergeInsertValuesBody>
    {
        /// <summary>
        /// The keyword is tracked as a bool? rather than a token, matching Copy's parameter, where
        /// null means leave it as it is.
        /// </summary>
        System.Nullable<bool> values;
        Sequence<SqlExpr, SqlComma> arguments;
        SequenceBuilder<SqlExpr, SqlComma> argumentsBuilder;

        /// <summary>
        /// Creates an instance of the builder.
        /// </summary>
        /// <param name="origin">Serves as initial values for members.</param>
        public Builder(SqlMergeInsertValuesBody origin = null) : base(origin) 
        {
            if (origin != null)
            {
                // values becomes true only when the origin has the keyword and stays null
                // otherwise. An untouched builder therefore passes null to Copy and keeps the
                // origin's Values, while one built from an origin with the keyword passes true,
                // which Copy turns into Keyword.Values.
                if (origin.Values.HasValue)
                    values = origin.Values.HasValue;
                arguments = origin.Arguments;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.MergeInsertValuesBody; }
        }

        public System.Nullable<bool> Values
        {
            get { return values; }
            set {
                values = value;
                SetModified();
            }
        }

        public SequenceBuilder<SqlExpr, SqlComma> ArgumentsBuilder
        {
            // The sequence builder is created on first access from the current arguments, so edits
            // made through it start from that sequence.
            get { return argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments)); }
        }

        public Sequence<SqlExpr, SqlComma> Arguments
        {
            get { return arguments; }
            set {
                arguments = value;
                SetModified();
                // Dropping the sequence builder makes BuildImpl use the newly assigned sequence;
                // otherwise a builder created earlier would still win, because BuildImpl checks it
                // first.
                argumentsBuilder = null;
            }
        }

        protected override SqlMergeInsertValuesBody BuildImpl()
        {
			if (Origin != null)
			{
				// With an origin, the node is made by Copy and carries the origin's parentheses.
				// An argument builder, once requested, takes precedence over the plain sequence.
				return Origin.Copy(values: values, arguments: argumentsBuilder?.Build() ?? arguments, trackerTokenSource: CopyTrackerToken);
			}
			try
			{
            	// Without an origin, only the keyword flag, the arguments and Comments are passed
            	// to SqlEmit.Instance. An ArgumentNullException raised during creation is rethrown
            	// below through GetMissingMemberException.
            	return SqlEmit.Instance.MergeInsertValuesBody(values, argumentsBuilder?.Build() ?? arguments, Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
    }
    #endregion Builder

    #region Serializer
    /// <summary>
    /// Binary serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlMergeInsertValuesBody>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlMergeInsertValuesBody node, SerializerContext ctx)
        {
            // The write order matches the slot order and must match the reads in CreateObject; the
            // optional keyword records its emptiness through Option serialization.
            node.Values.Serialize(ctx);
            ctx.Write(node.Lpar);
            node.Arguments.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override SqlMergeInsertValuesBody CreateObject(SerializerContext ctx)
        {
            // The reads follow the write order and use the filler constructor, so no null checks
            // run and no location is attached.
            return new SqlMergeInsertValuesBody(Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }
    #endregion Serializer
}
