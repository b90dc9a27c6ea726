/*
 * Declares the Body keyword child and the static factory and serialization key of the type-body
 * heading node, reports its grammar text and element kind, and holds the null check that the
 * validating constructors call inline.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using Serializer = Zenletia.Common.Serialization.SerializerContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraWrappedTypeBodyHeading : OraWrappedTypeHeading
	{
		/// <summary>
		/// Marked to come after Type, which matches its slot position 5.
		/// </summary>
		[After("Type")]
		public readonly OraKeyword Body;

		public const string NodeName = "WrappedTypeBodyHeading";

		static private NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag this node type.
		/// </summary>
		const  long uniqueKey = 639276723780921343L;

		public override string GetPartialGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext context)
		{
				return "CREATE TYPE BODY";
		}

		public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
		{
            return Miberia.AnsiSql.AST.ElementKind.CreateTypeBody;
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, OraKeyword type, OraKeyword body, Miberia.AnsiSql.AST.SqlName name)
		{
			#pragma warning disable 162
            // Checks run in the order Create, Type, Body, Name, and only the first null is named.
            // For example, if both Type and Name are null, the exception names Type.
            string parameterName = 
                create == null ? "Create" :
                type == null ? "Type" :
                body == null ? "Body" :
                name == null ? "Name" : null;
			#pragma warning restore 162

			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "OraWrappedTypeBodyHeading must not contain null members.");
			}

			// Returning true lets callers use this check inside a constructor's chained argument
			// list.
			return true;
		}
	}
}
