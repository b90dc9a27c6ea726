/*
 * Each nested matcher recognizes one kind of grant statement node only by its runtime type and
 * checks none of its properties. Match returns a fresh successful MatchResult or MatchResult.Fail.
 * MultiMatchCompound is a lazy iterator: when the type matches, it passes the caller's current
 * bindings through once, and otherwise it yields nothing, so an empty sequence means no match.
 * GenerateMatchinePattern writes the same test as text: the type name followed by an underscore
 * wildcard, inside parentheses. The matchers have no fields, so one instance can be reused for any
 * number of nodes.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches SqlAlterExternalProcedureGrant nodes. Because the test uses the is operator,
		/// instances of any type derived from it match too, and a null compound never matches.
		/// </summary>
		public class SqlAlterExternalProcedureGrantMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// No setup beyond the base constructor is needed, because this matcher holds no
			/// property sub-matchers.
			/// </summary>
			public SqlAlterExternalProcedureGrantMatcher() : base() { 
			} // end ()

			/// <summary>
			/// A hit returns a new MatchResult(true) that starts empty instead of carrying any
			/// earlier bindings. Any other type, or null, returns MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlAlterExternalProcedureGrant)
				{
					var c = (SqlAlterExternalProcedureGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Nothing is tested until the caller enumerates. On a type hit it yields currBs
			/// unchanged exactly once, so bindings gathered by enclosing matchers survive.
			/// Otherwise the sequence is empty, and a caller looping over it gets no combinations.
			/// ctxt is not read.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlAlterExternalProcedureGrant)
				{
					var c = (SqlAlterExternalProcedureGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Appends "(SqlAlterExternalProcedureGrant _)" to whatever the builder already holds.
			/// The builder is not cleared, so an enclosing pattern can embed this text mid-string.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlAlterExternalProcedureGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Same type-only scheme, for SqlAlterFunctionGrant.
		/// </summary>
		public class SqlAlterFunctionGrantMatcher : BaseTypeMatcher
		{
			public SqlAlterFunctionGrantMatcher() : base() { 
			} // end ()

			/// <summary>
			/// Example: a SqlAlterFunctionGrant node gives MatchResult(true), and a
			/// SqlCreateFunctionGrant node gives MatchResult.Fail unless it derives from
			/// SqlAlterFunctionGrant.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlAlterFunctionGrant)
				{
					var c = (SqlAlterFunctionGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Yields zero or one result, never more, so this matcher adds no branching to a
			/// backtracking search over a tree.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlAlterFunctionGrant)
				{
					var c = (SqlAlterFunctionGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlAlterFunctionGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlAlterProcedureGrant. The node's children and fields are never
		/// looked at, so any two instances of this type match alike.
		/// </summary>
		public class SqlAlterProcedureGrantMatcher : BaseTypeMatcher
		{
			public SqlAlterProcedureGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlAlterProcedureGrant)
				{
					var c = (SqlAlterProcedureGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// auxBs is only a copy of the currBs reference, and that same object is what gets
			/// yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlAlterProcedureGrant)
				{
					var c = (SqlAlterProcedureGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlAlterProcedureGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Matcher for SqlCreateAuthorizationGrant with no property checks.
		/// </summary>
		public class SqlCreateAuthorizationGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateAuthorizationGrantMatcher() : base() { 
			} // end ()

			/// <summary>
			/// The result holds only the success flag, so a caller that needs bindings from an
			/// outer match should use MultiMatchCompound instead.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateAuthorizationGrant)
				{
					var c = (SqlCreateAuthorizationGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateAuthorizationGrant)
				{
					var c = (SqlCreateAuthorizationGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Writes "(SqlCreateAuthorizationGrant _)". The underscore stands for the node itself,
			/// with no property constraints attached.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateAuthorizationGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Matcher for SqlCreateExternalProcedureGrant. It tests a different type from
		/// SqlCreateProcedureGrantMatcher below, so each node type needs its own matcher.
		/// </summary>
		public class SqlCreateExternalProcedureGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateExternalProcedureGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateExternalProcedureGrant)
				{
					var c = (SqlCreateExternalProcedureGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Enumerating the returned sequence twice runs the type test again, because the
			/// iterator caches nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateExternalProcedureGrant)
				{
					var c = (SqlCreateExternalProcedureGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateExternalProcedureGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Matches SqlCreateFunctionGrant by runtime type alone.
		/// </summary>
		public class SqlCreateFunctionGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateFunctionGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateFunctionGrant)
				{
					var c = (SqlCreateFunctionGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// A null compound yields an empty sequence, because is evaluates to false for null.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateFunctionGrant)
				{
					var c = (SqlCreateFunctionGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateFunctionGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateProcedureGrant.
		/// </summary>
		public class SqlCreateProcedureGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateProcedureGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateProcedureGrant)
				{
					var c = (SqlCreateProcedureGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateProcedureGrant)
				{
					var c = (SqlCreateProcedureGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Output is "(SqlCreateProcedureGrant _)", with the same shape as every sibling
			/// matcher here; only the type name changes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateProcedureGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateProfileGrant.
		/// </summary>
		public class SqlCreateProfileGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateProfileGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateProfileGrant)
				{
					var c = (SqlCreateProfileGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Unlike Match, this keeps the incoming bindings. The difference matters when the node
			/// sits inside a larger structure being matched.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateProfileGrant)
				{
					var c = (SqlCreateProfileGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateProfileGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateRoleGrant.
		/// </summary>
		public class SqlCreateRoleGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateRoleGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateRoleGrant)
				{
					var c = (SqlCreateRoleGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateRoleGrant)
				{
					var c = (SqlCreateRoleGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Writes "(SqlCreateRoleGrant _)". The opening and closing parentheses are appended
			/// separately, so the inner text can be changed without breaking the balance.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateRoleGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateTableGrant.
		/// </summary>
		public class SqlCreateTableGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateTableGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateTableGrant)
				{
					var c = (SqlCreateTableGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Either one result or none, both decided solely by the type of compound.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateTableGrant)
				{
					var c = (SqlCreateTableGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateTableGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateTriggerGrant.
		/// </summary>
		public class SqlCreateTriggerGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateTriggerGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateTriggerGrant)
				{
					var c = (SqlCreateTriggerGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// The current bindings pass through once for a SqlCreateTriggerGrant node and are
			/// dropped for anything else.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateTriggerGrant)
				{
					var c = (SqlCreateTriggerGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateTriggerGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateUserGrant.
		/// </summary>
		public class SqlCreateUserGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateUserGrantMatcher() : base() { 
			} // end ()

			/// <summary>
			/// Failure is signalled by MatchResult.Fail rather than by null, so callers get a
			/// result object in both cases.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateUserGrant)
				{
					var c = (SqlCreateUserGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateUserGrant)
				{
					var c = (SqlCreateUserGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateUserGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlCreateViewGrant.
		/// </summary>
		public class SqlCreateViewGrantMatcher : BaseTypeMatcher
		{
			public SqlCreateViewGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlCreateViewGrant)
				{
					var c = (SqlCreateViewGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlCreateViewGrant)
				{
					var c = (SqlCreateViewGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Writes "(SqlCreateViewGrant _)" after any text already in the builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCreateViewGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlDeleteGrant.
		/// </summary>
		public class SqlDeleteGrantMatcher : BaseTypeMatcher
		{
			public SqlDeleteGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDeleteGrant)
				{
					var c = (SqlDeleteGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			/// <summary>
			/// Lazy, with one result at most. The type check runs on the first MoveNext of the
			/// returned enumerator.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDeleteGrant)
				{
					var c = (SqlDeleteGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDeleteGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlDropAuthorizationGrant.
		/// </summary>
		public class SqlDropAuthorizationGrantMatcher : BaseTypeMatcher
		{
			public SqlDropAuthorizationGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDropAuthorizationGrant)
				{
					var c = (SqlDropAuthorizationGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDropAuthorizationGrant)
				{
					var c = (SqlDropAuthorizationGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDropAuthorizationGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlDropFunctionGrant.
		/// </summary>
		public class SqlDropFunctionGrantMatcher : BaseTypeMatcher
		{
			public SqlDropFunctionGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDropFunctionGrant)
				{
					var c = (SqlDropFunctionGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDropFunctionGrant)
				{
					var c = (SqlDropFunctionGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDropFunctionGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Matches SqlDropGrant, and also any subclass of it, because is accepts derived types.
		/// </summary>
		public class SqlDropGrantMatcher : BaseTypeMatcher
		{
			public SqlDropGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDropGrant)
				{
					var c = (SqlDropGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDropGrant)
				{
					var c = (SqlDropGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDropGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlDropProcedureGrant.
		/// </summary>
		public class SqlDropProcedureGrantMatcher : BaseTypeMatcher
		{
			public SqlDropProcedureGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDropProcedureGrant)
				{
					var c = (SqlDropProcedureGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDropProcedureGrant)
				{
					var c = (SqlDropProcedureGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDropProcedureGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		/// <summary>
		/// Type-only matcher for SqlDropProfileGrant.
		/// </summary>
		public class SqlDropProfileGrantMatcher : BaseTypeMatcher
		{
			public SqlDropProfileGrantMatcher() : base() { 
			} // end ()

			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SqlDropProfileGrant)
				{
					var c = (SqlDropProfileGrant)compound;
					return new MatchResult(true);
				}
				else return MatchResult.Fail;
			} // end Match

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlDropProfileGrant)
				{
					var c = (SqlDropProfileGrant)compound;
					yield return auxBs;
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Writes "(SqlDropProfileGrant _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlDropProfileGrant _");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
		public partial class SqlDropRoleGrantMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This parameterless constructor leaves all setup to BaseTypeMatcher.
			/// </summary>
			public SqlDropRoleGrantMatcher() : base() { 
			} // end ()
		}
	}
}
