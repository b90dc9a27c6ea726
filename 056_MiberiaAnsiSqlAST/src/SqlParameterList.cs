/*
 * Represents a parenthesised SQL parameter list as a syntax node with read-only fields for three
 * children: an optional left parenthesis, a comma-separated sequence of parameter declarations,
 * and an optional right parenthesis. Nodes come from four places. The internal constructors
 * validate the sequence, the nested serializer reads nodes back, Copy and Replace rebuild them
 * through SqlEmit, and the mutable Builder edits them. The Builder records whether each
 * parenthesis is present as a nullable flag, and edits the sequence either directly or through a
 * sequence builder it creates when first asked. Error nodes come from the factory and leave all
 * three children at their default values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	[ExcludeFromCodeCoverage]
	public class SqlParameterList : SqlCompound
	{
		public readonly Option<SqlPunctuator> Lpar;
		/// <summary>
		/// Non-null in nodes built through the internal constructors, because MemberValidation
		/// checks it there; error nodes leave it null.
		/// </summary>
		public readonly Sequence<SqlParameterDeclaration, SqlComma> ParametersDeclarionList;
		public readonly Option<SqlPunctuator> Rpar;
		public const string NodeName = "ParameterList";

		/// <summary>
		/// Returns true or throws, so it can run inside a constructor initializer ahead of the
		/// chained constructor; the two parentheses are Options and are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList)
		{
			var pName = parametersDeclarionList is null ? nameof(ParametersDeclarionList) : null;
			if (pName != null)
				throw new ArgumentNullException(pName, "SqlParameterList must not contain null members.");
			return true;
		}

		/// <summary>
		/// The conditional only forces MemberValidation to run first; it never returns false, so
		/// lpar is always passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlParameterList(Option<SqlPunctuator> lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, Option<SqlPunctuator> rpar) : this(MemberValidation(parametersDeclarionList) ? lpar : default, parametersDeclarionList, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal SqlParameterList(Option<SqlPunctuator> lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parametersDeclarionList) ? lpar : default, parametersDeclarionList, rpar) { }

		/// <summary>
		/// The int parameter only selects this overload and is never read; this path skips
		/// validation and is the one CreateObject uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParameterList(Option<SqlPunctuator> lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, Option<SqlPunctuator> rpar, int __filler) : base(0) 
		{
			Lpar = lpar;
			ParametersDeclarionList = parametersDeclarionList;
			Rpar = rpar;
		}

		/// <summary>
		/// Passes isError false to the base, giving a well-formed node with a known location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParameterList(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, Option<SqlPunctuator> rpar) : base(ref locationInfo, false) 
		{
			Lpar = lpar;
			ParametersDeclarionList = parametersDeclarionList;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}

		/// <summary>
		/// Error node holding raw text; the three children keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlParameterList(Sequence<PlainAtom> text) : base(text) 
		{
		}

		/// <summary>
		/// Error node at a location; the base receives isError true and the children stay at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlParameterList(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterList(PlainAtom node) : base(node) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get 
			{
				return (int) SqlConstants.ParameterList;
			}
		}

		/// <summary>
		/// Index order is 0 Lpar, 1 the declaration sequence, 2 Rpar; it must match SlotCount and
		/// the order in WriteChildren, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
		{
			switch (index)
			{
				case 0:
				{
					return Lpar.Fill(ref slot);
					
				}
				case 1:
				{
					return ParametersDeclarionList.Fill(ref slot);
					
				}
				case 2:
				{
					return Rpar.Fill(ref slot);
					
				}
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get 
			{
				return 3;
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlParameterList, SqlParameterList.Builder> Factory 
		{ 
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlParameterList, SqlParameterList.Builder>
		{
			protected override SqlParameterList CreateErrorNode(ref LocationInfo location) 
			{
				return new SqlParameterList(ref location);
			}

			protected override SqlParameterList CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new SqlParameterList(text);
			}
			
			public override SqlParameterList.Builder CreateBuilder(SqlParameterList node) 
			{
				return new SqlParameterList.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlParameterList>
		{
			public override long Key 
			{
				get 
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in that same
			/// order; changing one without the other would misread the stream.
			/// </summary>
			protected override void WriteChildren(SqlParameterList node, SerializerContext ctx) 
			{
				node.Lpar.Serialize(ctx);
				node.ParametersDeclarionList.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override SqlParameterList CreateObject(SerializerContext ctx) 
			{
				return new SqlParameterList(Option<SqlPunctuator>.Read(ctx), Sequence<SqlParameterDeclaration, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}

		}
		
		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723485618646;

		/// <summary>
		/// Each bool? argument follows one rule: null keeps the current child, true makes a fresh
		/// punctuator from Punctuator.Lpar or Punctuator.Rpar, and false gives an empty Option. For
		/// example, Copy(lpar: false) yields the same list with no left parenthesis. A null
		/// sequence keeps the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlParameterList Copy(bool? lpar = default, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateParameterList(
				lpar == null ? Lpar : lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty,
				parametersDeclarionList ?? ParametersDeclarionList,
				rpar == null ? Rpar : rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Rebuilds the node from the context's result for each child, taken in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{
			return SqlEmit.Instance.CreateParameterList(ctx.Apply(Lpar), ctx.Apply(ParametersDeclarionList), ctx.Apply(Rpar));
		}



		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlParameterList>
		{
			/// <summary>
			/// A null value tells Copy to keep the origin's child; the constructor only ever sets
			/// true, and only when the origin has the parenthesis.
			/// </summary>
			private bool? lpar;
			private Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList;
			/// <summary>
			/// Created on demand from parametersDeclarionList; once it exists, its built result
			/// takes precedence over the plain list in BuildImpl.
			/// </summary>
			private SequenceBuilder<SqlParameterDeclaration, SqlComma> parametersDeclarionListBuilder;
			private bool? rpar;

			public Builder(SqlParameterList origin = null) : 
				base(origin)
			{
				if(origin != null) 
				{
					if(origin.Lpar.HasValue)
					{
						// HasValue is true inside this branch, so lpar becomes true, and Copy will
						// then create a new Lpar punctuator rather than reuse the origin's; an
						// origin without one leaves lpar null.
						lpar = origin.Lpar.HasValue;
					}
					parametersDeclarionList = origin.ParametersDeclarionList;
					if(origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}

			public override int TypeId 
			{
				get 
				{
					return (int)SqlConstants.ParameterList;
				}
			}
			public bool? Lpar
			{
				get 
				{
					return lpar;
				}
				set 
				{
					lpar = value;
					SetModified();
				}
			}

			public SequenceBuilder<SqlParameterDeclaration, SqlComma> ParametersDeclarionListBuilder
			{
				get
				{
					return parametersDeclarionListBuilder ?? (parametersDeclarionListBuilder = this.CreateSequenceBuilder(parametersDeclarionList));
				}
			}

			public Sequence<SqlParameterDeclaration, SqlComma> ParametersDeclarionList
			{
				get 
				{
					return parametersDeclarionList;
				}
				set 
				{
					// Dropping the sequence builder below makes the assigned list win at build
					// time; otherwise output from an earlier builder would override it.
					parametersDeclarionList = value;
					SetModified();
					parametersDeclarionListBuilder = null;
				}
			}

			public bool? Rpar
			{
				get 
				{
					return rpar;
				}
				set 
				{
					rpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is built through Copy, so null flags keep the origin's
			/// children. Without one, SqlEmit.ParameterList receives the flags, the list and the
			/// collected comments. An ArgumentNullException thrown there is rethrown as a
			/// missing-member error.
			/// </summary>
			protected override SqlParameterList BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lpar, 
						parametersDeclarionListBuilder?.Build() ?? parametersDeclarionList, 
						rpar, CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.ParameterList(
						lpar, 
						parametersDeclarionListBuilder?.Build() ?? parametersDeclarionList, 
						rpar, Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
		} // Builder

	}
}
