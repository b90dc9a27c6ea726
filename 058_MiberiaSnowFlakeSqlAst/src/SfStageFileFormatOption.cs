using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <remarks>
	/// This is a compound node (<see cref="SfCompound" />).<br />
	/// Clients should not derive from SfStageFileFormatOption. Doing so may result in undefined behavior.
	/// </remarks>
	public class SfStageFileFormatOption : SfStageQueryOption
	{
		#region Members

		/// <summary>
		/// The FileFormat slot can contain a node of type SfKeyword.
		/// </summary>
		public readonly SfKeyword FileFormat;
		/// <summary>
		/// The Arrow slot can contain a node of type SfPunctuator.
		/// </summary>
		public readonly SfPunctuator Arrow;
		/// <summary>
		/// The Expression slot can contain a node of type SqlExpr.
		/// </summary>
		public readonly SqlExpr Expression;
		/// <summary>
		/// The name of the class implementing this node.
		/// </summary>
		public new const string NodeName = "StageFileFormatOption";

		/// <summary>
		/// Created lazily by the Factory getter without locking.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serialization key for this node type. Persisted data depends on it, so it must stay
		/// fixed and unique.
		/// </summary>
		private const long uniqueKey = 639276724022654176L;

		#endregion

		#region Constructors

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfStageFileFormatOption(SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression)
			: this(MemberValidation(fileFormat,arrow,expression) ? fileFormat : null,arrow,expression, 0)
		{			
		}

		/// <summary>
		/// A private helper method to validate constructor parameters.
		/// </summary>
		/// <returns>
		/// It always returns true.
		/// </returns>
		/// <exception cref="ArgumentNullException">Any member parameter is null, except for optional ones.</exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression)
		{
			// Checked in the order FileFormat, Arrow, Expression. Only the first null member found
			// is named in the exception.
			string paramName = fileFormat == null ? "FileFormat" : arrow == null ? "Arrow" : expression == null ? "Expression" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SfStageFileFormatOption must not contain null members.");
			// Returns a bool so the check can run inside a constructor initializer before the
			// fields are assigned.
			return true;
		}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.
		/// Use this one (or maybe <see cref="SfStageFileFormatOption(SfKeyword,SfPunctuator,SqlExpr)" />) for completely unvalidated construction.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageFileFormatOption(SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression, int __filler)
			: base(0)
		{
			// No null checks happen here. Deserialization and the validating overloads both end up
			// here.
			FileFormat = fileFormat;
			Arrow = arrow;
			Expression = expression;
		}

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.<br />
		/// Identical to <see cref="SfStageFileFormatOption(SfKeyword,SfPunctuator,SqlExpr)" /> except for additional position information.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfStageFileFormatOption(SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(fileFormat,arrow,expression) ? fileFormat : null,arrow,expression)
		{}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.<br />
		/// Identical to <see cref="SfStageFileFormatOption(SfKeyword,SfPunctuator,SqlExpr)" /> except for additional position information.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageFileFormatOption(ref LocationInfo locationInfo, SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression)
			: base(ref locationInfo,false)
		{
			// Same as the unvalidated constructor, but it also keeps the source location and marks
			// the node as not erroneous.
			FileFormat = fileFormat;
			Arrow = arrow;
			Expression = expression;
		}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It only has the added version which implicitly marks the node as erroneous.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageFileFormatOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo,isError)
		{}

		/// <exception cref="ArgumentNullException"><paramref name="text" /> is <c>null</c>.</exception>
		/// <exception cref="OverflowException">The sum of the lengths of plain atoms in <paramref name="text" /> is too large.</exception>
		[ExcludeFromCodeCoverage]
		protected internal SfStageFileFormatOption(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It is distinguishable from the version with a Sequence parameter because of the added bool argument.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected internal SfStageFileFormatOption(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		/// <summary>
		/// Creates a node from a single atom. All three children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfStageFileFormatOption(PlainAtom node)
			: base(node)
		{}

		#endregion

		#region Implementation of Ast

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/AstType/*' />
		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match Builder.TypeId.
			get { return SfConstants.StageFileFormatOption; }
		}

		#endregion

		#region Implementation of Compound

		/// <summary>
		/// Slots are in source order: keyword, arrow, expression. Serialization uses the same
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(FileFormat);
				case 1:
					return slot.Fill(Arrow);
				case 2:
					return slot.Fill(Expression);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		#endregion

		#region Copy methods

		/// <summary>
		/// Error nodes carry only a location or raw text, with no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new private class NodeFactory : Factory<SfStageFileFormatOption, Builder>
		{
			protected override SfStageFileFormatOption CreateErrorNode(ref LocationInfo location)
			{
				return new SfStageFileFormatOption(ref location);
			}

			protected override SfStageFileFormatOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfStageFileFormatOption(text);
			}
			public override Builder CreateBuilder(SfStageFileFormatOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		///  The factory instance for creating SnowFlake SfStageFileFormatOption nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfStageFileFormatOption, Builder> Factory
		{
			// Two concurrent first calls can each create a factory. Only the last one assigned is
			// kept.
			get { return factory ?? (factory = new SfStageFileFormatOption.NodeFactory());}
		}

		/// <summary>
		/// Tries to create a copy of this node by replacing some of the children.
		/// </summary>
		/// <param name="expression">
		/// In the copy, this will be the Expression child. If this value is <c>null</c>, then the corresponding child in this instance would be used instead.
		/// </param>
		/// <returns>
		/// A node equivalent to this instance, except for the given modifications. If the child values aren't changed, then this instance can be returned.
		/// </returns>
		/// <remarks>
		/// This is the right way to make an immutable change on an immutable data structure.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		public SfStageFileFormatOption Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null expression keeps the current Expression. Because of this, Copy cannot clear
			// the child. FileFormat and Arrow are always reused.
			var copy = SfEmit.Instance.CreateStageFileFormatOption(FileFormat,Arrow,expression ?? Expression);
			// The copy is registered with the tracker before it is returned.
			TrackCopy(copy,trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Creates a copy of the node by replacing all children.
		/// </summary>
		/// <param name="ctx">
		/// The replacer instance which called this method. (<see cref="ReplacerContext.Apply{TNode}(TNode)" />).
		/// </param>
		/// <remarks>
		/// Clients should not override this method. Doing so may result in undefined behavior.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three children pass through the replacer, including the keyword and the arrow
			// that Copy never changes.
			return SfEmit.Instance.CreateStageFileFormatOption(ctx.Apply(FileFormat),ctx.Apply(Arrow),ctx.Apply(Expression));
		}

		#endregion
		#region Serialization

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/Serialization/*' />
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules","SA1600:ElementsMustBeDocumented",Justification = "Standard inner class for serialization")]
		internal class Serializer : CompoundSerializer<SfStageFileFormatOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfStageFileFormatOption node, SerializerContext ctx)
			{
				// Written in slot order. CreateObject reads the children back in this same
				// sequence.
				ctx.Write(node.FileFormat);
				ctx.Write(node.Arrow);
				ctx.Write(node.Expression);
			}

			protected override SfStageFileFormatOption CreateObject(SerializerContext ctx)
			{
				// Builds through the unvalidated constructor, so null children read from the
				// stream are accepted as they are.
				return new SfStageFileFormatOption((SfKeyword)ctx.Read(),(SfPunctuator)ctx.Read(),(SqlExpr)ctx.Read(),0);
			}

		}

		#endregion

		#region Builder

		/// <summary>
		/// A node builder class for SfStageFileFormatOption. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfStageFileFormatOption>
		{
			#region Variables

			/// <summary>
			/// Only Expression can be set. The keyword and the arrow come from the origin or from
			/// SfEmit.
			/// </summary>
			private Member<SqlExpr> expression;
			#endregion

			/// <param name="origin">
			/// The node to be changed by the builder. <br />
			/// It is not modified by the builder. <br />
			/// When <c>null</c>,  then all attributes are initialized to their default values.
			/// </param>
			public Builder(SfStageFileFormatOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Pre-fills the member from the origin, so an unchanged builder rebuilds an
					// equivalent node.
					expression.Value = origin.Expression;
				}
			}

			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/TypeId/*' />
			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
			public override int TypeId
			{
				get { return SfConstants.StageFileFormatOption; }
			}

			#region Slots

			/// <summary>
			/// Sets the value of Expression attribute of StageFileFormatOption. 
			/// </summary>
			/// <exception cref="ArgumentNullException"><paramref name="value" /> is <c>null</c>.</exception>
			public SqlExpr Expression
			{
				get { return expression.Value; }
				set
				{
					// A null value is rejected here, so the only way for the member to be unset is
					// never to assign it.
					expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."),this);
				}
			}

			/// <summary>
			/// Gets the builder for Expression attribute, which should be set before it would get a value. This method also sets the attribute to the new builder, but offers it so that you could chain calls. <br />
			/// Be careful to not modify the object given as an argument to the factory. As soon as you give an object to the builder, the attribute is considered to be set. <br />
			/// The attribute is considered <i>changed</i> by the builder whether its builder is gotten or not. <br />
			/// If a new builder was set by <see cref="SetExpressionBuilder{TNode}(IAstBuilder{TNode})" />, then an invalid cast exception is thrown when the wrong builder is requested.
			/// </summary> 
			/// <param name="factory">The factory.  Argument must not be <c>null</c>.</param>
			public TBuilder GetExpressionBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Replaces the stored member with a builder produced by the factory. From then on
				// the attribute counts as set and changed.
				return ((IBaseBuilder)this).GetBuilder(factory, ref expression);
			}

			/// <summary>
			/// Allows the user to set his own builder for the Expression attribute. It is also considered as set (see <see cref="Expression" />). <br /> 
			/// <see cref="GetExpressionBuilder{TNode}(IBuilderFactory{TNode,TBuilder})" /> will throw an exception as long as the new builder is valid.
			/// </summary>
			/// <param name="builder">The new builder for the attribute. Must be set (<c>null</c> not allowed).</param>
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a proxy object for the Expression attribute, on which you may use <see cref="MemberProxy{TNode}.AsFactory{TNode}" /> to get its builder setter.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				// Returns the member by reference, so the proxy changes this builder's field and
				// not a copy of it.
				return CreateMemberProxy<Builder,SqlExpr>(this, (Builder owner) => ref owner.expression);
			}
			#endregion
			/// <summary>
			/// Constructs a node from the attributes of the builder.
			/// </summary>
			/// <exception cref="InvalidOperationException">One of the attributes wasn't set.</exception>
			/// <remarks>Clients should not override this method. Doing so may result in undefined behavior.</remarks>
			protected override SfStageFileFormatOption BuildImpl()
			{
				// When an origin exists, the resolved expression is passed into Copy, which keeps
				// the origin's keyword and arrow.
				if (Origin != null)
					return Origin.Copy(expression.GetValue(),CopyTrackerToken);
				try
				{
					// Without an origin, an unset expression causes SfEmit to throw
					// ArgumentNullException, which is turned into the missing-member error below.
					return SfEmit.Instance.StageFileFormatOption(expression.GetValue(),Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion

	}
}
