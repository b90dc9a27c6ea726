/*
 * Matches SQL access-control syntax tree nodes, such as grant statements, privileges, object names
 * and roles, against patterns built from child matchers. Each nested matcher class first checks
 * the node's runtime type, then hands each property of that node to a child matcher given to its
 * constructor, always in the same property order. Match gives a single yes/no answer: it returns
 * the first failing child result, or else all child results combined. MultiMatchCompound instead
 * nests the child enumerations, passing the current result inward, so it yields every consistent
 * combination. GenerateMatchinePattern writes the same structure as pattern text into a shared
 * StringBuilder.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{		public partial class SqlDataTypeListMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Single-result match for a SqlDataTypeList node: any other node type fails, and
			/// otherwise the list is handed whole to the sequence matcher, starting at element 0.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlDataTypeList compoundSqlDataTypeList)
				{
					// Starts from an empty success so the property results below can be folded in
					// with Combine; a node with no checks would still succeed through this value.
					mr = new MatchResult(true);
					
					var mr_ = this.DataTypeListPropMatcher.Match(0, compoundSqlDataTypeList.DataTypeList);
					
					if (!mr_.Success)
					{
						// The child's own failing result is returned as it is, not
						// MatchResult.Fail, and anything combined so far is dropped.
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					// A node of another type is a plain failure; no property matcher is consulted.
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			/// <summary>
			/// Enumerates every way the list can match, starting from the incoming result currBs.
			/// If the node is the wrong type the sequence is empty, so callers see no matches
			/// rather than a failure object.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlDataTypeList compoundSqlDataTypeList)
				{
					// Each result from the sequence matcher already holds currBs plus what the
					// list bound, so it is yielded directly as the new current result.
					foreach (var compoundSqlDataTypeListRes in this.DataTypeListPropMatcher.MultiMatch(0, compoundSqlDataTypeList.DataTypeList, curr, ctxt))
					{
						curr = compoundSqlDataTypeListRes;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// Writes "(SqlDataTypeList _: ((@`_.DataTypeList` :" plus the child's pattern plus
			/// ")))". Opening and closing brackets must stay balanced, since child matchers write
			/// into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlDataTypeList _");
				builder.Append(": (");
				
				builder.Append("(");
				// Labels the following child pattern with the property path relative to `_`, the
				// name given to the node itself just above.
				builder.Append("@`_.DataTypeList` :");
				this.DataTypeListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlGrantedByDefaultOption nodes through their single Grantor property, which is
		/// treated as a compound node, not an atom.
		/// </summary>
		public class SqlGrantedByDefaultOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Supplied once at construction and used by all three methods, so the match logic and
			/// the printed pattern always describe the same child.
			/// </summary>
			private IMatcher GrantorPropMatcher;
			public SqlGrantedByDefaultOptionMatcher(IMatcher GrantorPropMatcher):base()
			{
				this.GrantorPropMatcher = GrantorPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlGrantedByDefaultOption compoundSqlGrantedByDefaultOption)
				{
					mr = new MatchResult(true);
					
					// MatchCompound is used because Grantor is itself a node; a failure here fails
					// the whole option.
					var mr_ = this.GrantorPropMatcher.MatchCompound(compoundSqlGrantedByDefaultOption.Grantor);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlGrantedByDefaultOption compoundSqlGrantedByDefaultOption)
				{
					// Each Grantor result becomes the yielded current result; when Grantor has no
					// matches, nothing is yielded.
					foreach (var compoundSqlGrantedByDefaultOptionRes in this.GrantorPropMatcher.MultiMatchCompound(compoundSqlGrantedByDefaultOption.Grantor, curr, ctxt))
					{
						curr = compoundSqlGrantedByDefaultOptionRes;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// Produces "(SqlGrantedByDefaultOption _: ((@`_.Grantor` :" plus the child pattern
			/// plus ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlGrantedByDefaultOption _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Grantor` :");
				this.GrantorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same shape as the default-option matcher, but the type test accepts only
		/// SqlGrantedByGrantor, so the two option kinds are told apart by node type alone.
		/// </summary>
		public class SqlGrantedByGrantorMatcher: BaseTypeMatcher
		{
			private IMatcher GrantorPropMatcher;
			public SqlGrantedByGrantorMatcher(IMatcher GrantorPropMatcher):base()
			{
				this.GrantorPropMatcher = GrantorPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlGrantedByGrantor compoundSqlGrantedByGrantor)
				{
					mr = new MatchResult(true);
					
					// The Grantor property is matched as a compound node; its result decides
					// whether this matcher succeeds.
					var mr_ = this.GrantorPropMatcher.MatchCompound(compoundSqlGrantedByGrantor.Grantor);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlGrantedByGrantor compoundSqlGrantedByGrantor)
				{
					// Yields one result for each way the Grantor matcher extends the current
					// result.
					foreach (var compoundSqlGrantedByGrantorRes in this.GrantorPropMatcher.MultiMatchCompound(compoundSqlGrantedByGrantor.Grantor, curr, ctxt))
					{
						curr = compoundSqlGrantedByGrantorRes;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// Same pattern layout as the other one-property matchers, headed by the type name
			/// SqlGrantedByGrantor.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlGrantedByGrantor _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Grantor` :");
				this.GrantorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for a node with no matched properties: a SqlGrantOptionFor node succeeds on its
		/// type alone.
		/// </summary>
		public class SqlGrantOptionForMatcher: BaseTypeMatcher
		{
			public SqlGrantOptionForMatcher():base()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlGrantOptionFor)
				{
					mr = new MatchResult(true);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			/// <summary>
			/// Yields the incoming result unchanged exactly once for a matching type, adding no
			/// bindings, and yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlGrantOptionFor)
				{
					yield return curr;
				}
			}
			/// <summary>
			/// With no properties the pattern has no ": (...)" part and is just "(SqlGrantOptionFor
			/// _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlGrantOptionFor _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlGrantStatement nodes on four properties: Privileges and FromTo through plain
		/// matchers, Role and Options through sequence matchers.
		/// </summary>
		public class SqlGrantStatementMatcher: BaseTypeMatcher
		{
			private IMatcher PrivilegesPropMatcher;
			private IMatcher FromToPropMatcher;
			/// <summary>
			/// Role and Options are sequences, so these matchers take a start index and a whole
			/// collection rather than one value.
			/// </summary>
			private ISeqMatcher<ISqlDataControlRole> RolePropMatcher;
			private ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher;
			public SqlGrantStatementMatcher(IMatcher PrivilegesPropMatcher,IMatcher FromToPropMatcher,ISeqMatcher<ISqlDataControlRole> RolePropMatcher,ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher):base()
			{
				this.PrivilegesPropMatcher = PrivilegesPropMatcher;
				this.FromToPropMatcher = FromToPropMatcher;
				this.RolePropMatcher = RolePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Checks Privileges, FromTo, Role, then Options in that order; the first failing
			/// property's result is returned and the later ones are not evaluated.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlGrantStatement compoundSqlGrantStatement)
				{
					mr = new MatchResult(true);
					
					var mr_ = this.PrivilegesPropMatcher.MatchCompound(compoundSqlGrantStatement.Privileges);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
					
					// FromTo is matched as an atom rather than a compound node, unlike Privileges.
					var mr_a = this.FromToPropMatcher.MatchAtom(compoundSqlGrantStatement.FromTo);
					
					if (!mr_a.Success)
					{
						return mr_a;
					}
					
					mr = mr.Combine(mr_a);
					
					// Both sequence properties are matched from index 0, so the sequence matcher
					// sees the entire collection.
					var mr_b = this.RolePropMatcher.Match(0, compoundSqlGrantStatement.Role);
					
					if (!mr_b.Success)
					{
						return mr_b;
					}
					
					mr = mr.Combine(mr_b);
					
					var mr_c = this.OptionsPropMatcher.Match(0, compoundSqlGrantStatement.Options);
					
					if (!mr_c.Success)
					{
						return mr_c;
					}
					
					mr = mr.Combine(mr_c);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			/// <summary>
			/// Nests four enumerations so every combination is tried. If Privileges gives 2 results
			/// and FromTo and Role give 1 each, and Options gives 2 for each of those, 2×1×1×2 = 4
			/// results are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlGrantStatement compoundSqlGrantStatement)
				{
					foreach (var compoundSqlGrantStatementRes in this.PrivilegesPropMatcher.MultiMatchCompound(compoundSqlGrantStatement.Privileges, curr, ctxt))
					{
						curr = compoundSqlGrantStatementRes;
						// The FromTo enumeration starts from the Privileges result just assigned
						// to curr, so its bindings build on that branch's choices.
						foreach (var compoundSqlGrantStatementRes_FromToRes in this.FromToPropMatcher.MultiMatchAtom(compoundSqlGrantStatement.FromTo, curr, ctxt))
						{
							curr = compoundSqlGrantStatementRes_FromToRes;
							foreach (var compoundSqlGrantStatementRes_FromTo_RoleRes in this.RolePropMatcher.MultiMatch(0, compoundSqlGrantStatement.Role, curr, ctxt))
							{
								curr = compoundSqlGrantStatementRes_FromTo_RoleRes;
								foreach (var compoundSqlGrantStatementRes_FromTo_Role_OptionRes in this.OptionsPropMatcher.MultiMatch(0, compoundSqlGrantStatement.Options, curr, ctxt))
								{
									curr = compoundSqlGrantStatementRes_FromTo_Role_OptionRes;
									// Only results that made it through all four properties are
									// yielded; a property with no matches cuts off that branch.
									yield return curr;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Properties are joined with "&amp;" inside the outer brackets; their order here
			/// matches the order used by Match and MultiMatchCompound.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlGrantStatement _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Privileges` :");
				this.PrivilegesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FromTo` :");
				this.FromToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Role` :");
				this.RolePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlObjectName nodes by an atomic Keyword and then a compound ObjectName.
		/// </summary>
		public class SqlObjectNameMatcher: BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			private IMatcher ObjectNamePropMatcher;
			public SqlObjectNameMatcher(IMatcher KeywordPropMatcher,IMatcher ObjectNamePropMatcher):base()
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlObjectName compoundSqlObjectName)
				{
					mr = new MatchResult(true);
					
					// Keyword is compared as an atom, and failure here skips the ObjectName check
					// entirely.
					var mr_ = this.KeywordPropMatcher.MatchAtom(compoundSqlObjectName.Keyword);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
					
					var mr_a = this.ObjectNamePropMatcher.MatchCompound(compoundSqlObjectName.ObjectName);
					
					if (!mr_a.Success)
					{
						return mr_a;
					}
					
					mr = mr.Combine(mr_a);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlObjectName compoundSqlObjectName)
				{
					// For each Keyword result, the ObjectName matcher continues from that result;
					// every successful pair is yielded.
					foreach (var compoundSqlObjectNameRes in this.KeywordPropMatcher.MultiMatchAtom(compoundSqlObjectName.Keyword, curr, ctxt))
					{
						curr = compoundSqlObjectNameRes;
						foreach (var compoundSqlObjectNameRes_ObjectNameRes in this.ObjectNamePropMatcher.MultiMatchCompound(compoundSqlObjectName.ObjectName, curr, ctxt))
						{
							curr = compoundSqlObjectNameRes_ObjectNameRes;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// For child patterns K and N the output is "(SqlObjectName _: ((@`_.Keyword`
			/// :K)&amp;(@`_.ObjectName` :N)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlObjectName _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectName` :");
				this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlObjectPrivilege nodes by their Keyword atom only.
		/// </summary>
		public class SqlObjectPrivilegeMatcher: BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			public SqlObjectPrivilegeMatcher(IMatcher KeywordPropMatcher):base()
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlObjectPrivilege compoundSqlObjectPrivilege)
				{
					mr = new MatchResult(true);
					
					// The node's result is just the Keyword result combined onto the initial
					// success.
					var mr_ = this.KeywordPropMatcher.MatchAtom(compoundSqlObjectPrivilege.Keyword);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlObjectPrivilege compoundSqlObjectPrivilege)
				{
					// One yield for each way the Keyword atom matches from the current result.
					foreach (var compoundSqlObjectPrivilegeRes in this.KeywordPropMatcher.MultiMatchAtom(compoundSqlObjectPrivilege.Keyword, curr, ctxt))
					{
						curr = compoundSqlObjectPrivilegeRes;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// Single-property pattern labelled `_.Keyword` under the type name SqlObjectPrivilege.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlObjectPrivilege _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlPrivilegedObject nodes: the Object compound first, then the Names sequence of
		/// SqlName items.
		/// </summary>
		public class SqlPrivilegedObjectMatcher: BaseTypeMatcher
		{
			private IMatcher ObjectPropMatcher;
			private ISeqMatcher<SqlName> NamesPropMatcher;
			public SqlPrivilegedObjectMatcher(IMatcher ObjectPropMatcher,ISeqMatcher<SqlName> NamesPropMatcher):base()
			{
				this.ObjectPropMatcher = ObjectPropMatcher;
				this.NamesPropMatcher = NamesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlPrivilegedObject compoundSqlPrivilegedObject)
				{
					mr = new MatchResult(true);
					
					// Object is checked before Names; a failure here is returned and Names is
					// never examined.
					var mr_ = this.ObjectPropMatcher.MatchCompound(compoundSqlPrivilegedObject.Object);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
					
					// Names is matched as a whole collection starting at index 0.
					var mr_a = this.NamesPropMatcher.Match(0, compoundSqlPrivilegedObject.Names);
					
					if (!mr_a.Success)
					{
						return mr_a;
					}
					
					mr = mr.Combine(mr_a);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlPrivilegedObject compoundSqlPrivilegedObject)
				{
					// For each Object result, the Names sequence matcher continues from that
					// result; each of their combinations is yielded.
					foreach (var compoundSqlPrivilegedObjectRes in this.ObjectPropMatcher.MultiMatchCompound(compoundSqlPrivilegedObject.Object, curr, ctxt))
					{
						curr = compoundSqlPrivilegedObjectRes;
						foreach (var compoundSqlPrivilegedObjectRes_NamesRes in this.NamesPropMatcher.MultiMatch(0, compoundSqlPrivilegedObject.Names, curr, ctxt))
						{
							curr = compoundSqlPrivilegedObjectRes_NamesRes;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// Writes the Object and Names property patterns joined by "&amp;" under the type name
			/// SqlPrivilegedObject.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPrivilegedObject _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Object` :");
				this.ObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				this.NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlPrivilegedObjectNames nodes through their ObjectNames sequence alone.
		/// </summary>
		public class SqlPrivilegedObjectNamesMatcher: BaseTypeMatcher
		{
			private ISeqMatcher<SqlName> ObjectNamesPropMatcher;
			public SqlPrivilegedObjectNamesMatcher(ISeqMatcher<SqlName> ObjectNamesPropMatcher):base()
			{
				this.ObjectNamesPropMatcher = ObjectNamesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlPrivilegedObjectNames compoundSqlPrivilegedObjectNames)
				{
					mr = new MatchResult(true);
					
					// Success depends entirely on the sequence matcher accepting ObjectNames from
					// index 0.
					var mr_ = this.ObjectNamesPropMatcher.Match(0, compoundSqlPrivilegedObjectNames.ObjectNames);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlPrivilegedObjectNames compoundSqlPrivilegedObjectNames)
				{
					// Each way the sequence matches becomes the new current result and is yielded.
					foreach (var compoundSqlPrivilegedObjectNamesRes in this.ObjectNamesPropMatcher.MultiMatch(0, compoundSqlPrivilegedObjectNames.ObjectNames, curr, ctxt))
					{
						curr = compoundSqlPrivilegedObjectNamesRes;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// Single-property pattern labelled `_.ObjectNames`.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPrivilegedObjectNames _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.ObjectNames` :");
				this.ObjectNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlPrivileges nodes: PrivilegesNode first, then ObjectName, both as compound
		/// nodes.
		/// </summary>
		public class SqlPrivilegesMatcher: BaseTypeMatcher
		{
			private IMatcher PrivilegesNodePropMatcher;
			private IMatcher ObjectNamePropMatcher;
			public SqlPrivilegesMatcher(IMatcher PrivilegesNodePropMatcher,IMatcher ObjectNamePropMatcher):base()
			{
				this.PrivilegesNodePropMatcher = PrivilegesNodePropMatcher;
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlPrivileges compoundSqlPrivileges)
				{
					mr = new MatchResult(true);
					
					// A failure on PrivilegesNode is returned straight away, so ObjectName is only
					// tried once PrivilegesNode has passed.
					var mr_ = this.PrivilegesNodePropMatcher.MatchCompound(compoundSqlPrivileges.PrivilegesNode);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
					
					var mr_a = this.ObjectNamePropMatcher.MatchCompound(compoundSqlPrivileges.ObjectName);
					
					if (!mr_a.Success)
					{
						return mr_a;
					}
					
					mr = mr.Combine(mr_a);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				if(compound is SqlPrivileges compoundSqlPrivileges)
				{
					// ObjectName matching runs once for each PrivilegesNode result and builds on
					// that result.
					foreach (var compoundSqlPrivilegesRes in this.PrivilegesNodePropMatcher.MultiMatchCompound(compoundSqlPrivileges.PrivilegesNode, curr, ctxt))
					{
						curr = compoundSqlPrivilegesRes;
						foreach (var compoundSqlPrivilegesRes_ObjectNameRes in this.ObjectNamePropMatcher.MultiMatchCompound(compoundSqlPrivileges.ObjectName, curr, ctxt))
						{
							curr = compoundSqlPrivilegesRes_ObjectNameRes;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// Both property patterns are joined by "&amp;", in the same order the match methods
			/// check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPrivileges _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.PrivilegesNode` :");
				this.PrivilegesNodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectName` :");
				this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches any SqlPublicRole node by type alone; there is no property matcher.
		/// </summary>
		public class SqlPublicRoleMatcher: BaseTypeMatcher
		{
			public SqlPublicRoleMatcher():base()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlPublicRole)
				{
					mr = new MatchResult(true);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var curr = currBs;

				// The incoming result is passed through once, unchanged, when the type matches.
				if(compound is SqlPublicRole)
				{
					yield return curr;
				}
			}
			/// <summary>
			/// Writes the bare pattern "(SqlPublicRole _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPublicRole _");
				builder.Append(")");
			}
		}
		public partial class SqlRevokeOperationOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the RevokeOperation property, set once by the constructor.
			/// </summary>
			private IMatcher RevokeOperationPropMatcher;
			public SqlRevokeOperationOptionMatcher(IMatcher RevokeOperationPropMatcher):base()
			{
				this.RevokeOperationPropMatcher = RevokeOperationPropMatcher;
			}
			/// <summary>
			/// Matches SqlRevokeOperationOption nodes by comparing their RevokeOperation property
			/// as an atom; any other node type fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult mr;
				
				if(compound is SqlRevokeOperationOption compoundSqlRevokeOperationOption)
				{
					mr = new MatchResult(true);
					
					// The atom result decides the outcome: on failure it is returned as is, and on
					// success it is combined with the initial success.
					var mr_ = this.RevokeOperationPropMatcher.MatchAtom(compoundSqlRevokeOperationOption.RevokeOperation);
					
					if (!mr_.Success)
					{
						return mr_;
					}
					
					mr = mr.Combine(mr_);
				}
				else
				{
					mr = MatchResult.Fail;
				}
				
				return mr;
			}

		}
	}
}
