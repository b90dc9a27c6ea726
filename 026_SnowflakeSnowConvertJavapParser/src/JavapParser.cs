/*
 * These semantic actions turn parsed javap class and interface declarations into Scala AST nodes.
 * A class whose extended type resolves to java.lang.Enum becomes a Scala object extending
 * Enumeration. The object's constructor takes a single block argument holding a type alias plus
 * one value assignment per declared field. Other classes become Scala classes, and interfaces
 * become traits. Each creator splits the qualified name into the last identifier, which names the
 * type, and the leading identifiers, which are returned through an out parameter as the package.
 * CreateUnit then wraps that package around the single template definition.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Scl=Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Javap.Parser{
	public partial class JavapParser: BaseParser<Scl::SclSource>{
		//constants
		const string ArrayId = "Array";
		/// <summary>
		/// Compared with the fully qualified name of the extended type in CreateClassDecl to
		/// recognise enum declarations.
		/// </summary>
		const string JavaEnumQualId = "java.lang.Enum";
		const string ScalaEnumerationClass = "Enumeration";
		const string EnumValue = "Value";
		const string Any = "Any";
		const string TypeKeyword = "type";
		#region Semantical Actions
		private int identValueCounter = 0;
		/// <summary>
		/// When ids is null no package clause is produced; otherwise GetPackages builds one. The
		/// single template definition becomes a one-element top-statement sequence, and a newline
		/// punctuator follows the packages.
		/// </summary>
		Scl::SclUnit CreateUnit(Scl::SclTopStatTmplDef tmplDfs, IList<Scl::SclIdent> ids) {
			//Creating packages
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclPackage, Snowflake.SnowConvert.Scala.AST.SclSemi> packageSequence = ids == null ? new List<Scl::SclPackage>() : GetPackages(ids);
			//Creating compilationUnit
			var topStat = new Scl::SclTopStatSeq(new List<Scl::SclTopStatTmplDef> { tmplDfs }.ToList<Scl::SclTopStat>());
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclPunctuator> punctuatorSequence = Sequence.Create(Scl::SclEmit.Instance.Punctuator(Scl::Punctuator.NewLine));
			return new Scl::SclUnit(packageSequence, punctuatorSequence, topStat);
		}
		/// <summary>
		/// The brace tokens are kept in both branches, so a null statement list still yields an
		/// empty body with its braces. A non-null list is joined with semicolon separators.
		/// </summary>
		Scl::SclTemplateBody CreateBody(Token lb, IList<Scl::SclTemplateStat> stats, Token rb) {
			if (stats != null) {
				var templateStatSeq = GetSequence(stats.ToList(), ToSemi, 21);
				return new Scl::SclTemplateBody(ToAtom(lb, Scl::Punctuator.Lbrace), Option.Empty, templateStatSeq, ToAtom(rb, Scl::Punctuator.Rbrace));
			} else {
				return new Scl::SclTemplateBody(ToAtom(lb, Scl::Punctuator.Lbrace), Option.Empty, new List<Scl::SclTemplateStat>(), ToAtom(rb, Scl::Punctuator.Rbrace));
			}
		}
		Scl::SclTmplDef CreateClassDecl(Scl::SclQualId qId1, Scl::SclTypeParamClause gen1, Token ext, Scl::SclAnnotType annotTypeExt, Token imp, IList<Scl::SclAnnotType> annotTypeImps, Scl::SclTemplateBody body, out IList<Scl::SclIdent> package) {
			// The enum check needs an extends type, so a class with only an implements clause
			// always takes the ordinary class path.
			if (annotTypeExt != null && GetFullQualifiedId(annotTypeExt) == JavaEnumQualId) {
				return CreateObjectDefForEnum(qId1, body, out package);
			} else {
				return CreateClassDef(qId1, gen1, ext, annotTypeExt, imp, annotTypeImps, body, out package);
			}
		}
		Scl::SclTmplDef CreateObjectDefForEnum(Scl::SclQualId qId1, Scl::SclTemplateBody body, out IList<Scl::SclIdent> packag) {
			Scl::SclKeyword valKeyword = Scl::SclEmit.Instance.Keyword(Scl::Keyword.Object);
			Scl::SclIdent lastId = qId1.Ids.Last;
			// For a qualified id such as a.b.Color, lastId is Color and the package is [a, b]. For
			// a single id the package is null, which makes CreateUnit emit no package clause.
			packag = qId1.Ids.Count > 1 ? qId1.Ids.Take(qId1.Ids.Count - 1).ToList() : null;
			var classTemplate = GetClassTemplateForEnum(lastId, body);
			var objectDef = new Scl::SclObjectDef(lastId, classTemplate);
			return new Scl::SclTmplDefObjectDef(Option.Empty, valKeyword, objectDef);
	 	}
		Scl::SclTmplDef CreateClassDef(Scl::SclQualId qId1, Scl::SclTypeParamClause gen1, Token ext, Scl::SclAnnotType annotTypeExt, Token imp, IList<Scl::SclAnnotType> annotTypeImps, Scl::SclTemplateBody body, out IList<Scl::SclIdent> package) {
			Scl::SclIdent lastId = qId1.Ids.Last;
            package = qId1.Ids.Count > 1 ? qId1.Ids.Take(qId1.Ids.Count - 1).ToList() : null;
			var classKeyword = Scl::SclEmit.Instance.Keyword(Scl::Keyword.Class);
			// With neither extends nor implements, the template carries only the body and no
			// parents.
			var classTemplate = (ext != null || imp != null) ? GetClassTemplate(ext, annotTypeExt, imp, annotTypeImps, body) : new Scl::SclClassTemplateOptTemplateBody(Option.Empty, body);
			var classDef = new Scl.SclClassDef(lastId, Option.New(gen1), new List<Scl::SclConstrAnnotation>(), Option.Empty, Option.Empty, classTemplate);
			return new Scl::SclTmplDefClassDef(Option.Empty, classKeyword, classDef);
		}
		Scl::SclTmplDefTraitDef CreateInterfaceDecl(Scl::SclQualId qId1, Scl::SclTypeParamClause gen1, Token ext, IList<Scl::SclAnnotType> qualIds, Scl::SclTemplateBody body, out IList<Scl::SclIdent> packag) {
			Scl::SclIdent lastId = qId1.Ids.Last;
			packag = qId1.Ids.Count > 1 ? qId1.Ids.Take(qId1.Ids.Count - 1).ToList() : null;
			var traitKeyword = Scl::SclEmit.Instance.Keyword(Scl::Keyword.Trait);
			// Only an interface with an extends clause gets parent types, taken from qualIds;
			// otherwise the trait has just its body.
			var classTemplate = (ext != null) ? GetTraitTemplateOpt(qualIds, body) : new Scl::SclTraitTemplateOptTemplateBody(Option.Empty, body);
			var traitDef = new Scl::SclTraitDef(lastId, Option.New(gen1), classTemplate);
			return new Scl::SclTmplDefTraitDef(traitKeyword, traitDef);
		}
		Scl::SclClassTemplateOpt GetClassTemplate(Token ext, Scl::SclAnnotType annotTypeExt, Token imp, IList<Scl::SclAnnotType> annotTypeImps, Scl::SclTemplateBody body) {
			var extendsKeyword = Scl::SclEmit.Instance.Keyword(Scl::Keyword.Extends);
            // Without an extends clause, the first implemented type becomes the constructor
            // parent. It is then removed from the list so it is not repeated in the with-clauses;
            // for example, "implements A, B" becomes "extends A with B". This removal changes the
            // caller's list, and it needs a non-empty annotTypeImps whenever ext is null.
            Scl::SclAnnotType at = ext != null ? annotTypeExt : annotTypeImps.First();
			if (ext == null) {
				annotTypeImps.RemoveAt(0);
			}
			Scl::SclConstr constr = new Scl::SclConstr(at, new List<Scl::SclArgumentExprs>());
			Scl::SclClassParents classParents;
			// The remaining implemented types become the with-parents; a null list gives no
			// with-parents.
			if (annotTypeImps != null)
				classParents = new Scl::SclClassParents(constr, GetWithAnnotTypes(annotTypeImps).ToSeq());
			else
				classParents = new Scl::SclClassParents(constr, new List<Scl::SclWithAnnotType>());
			Scl::SclClassTemplate template = new Scl::SclClassTemplate(Option.Empty, classParents, body);
			return new Scl::SclClassTemplateOptClassTemplate(extendsKeyword, template);
		}
		Scl::SclClassTemplateOpt GetClassTemplateForEnum(Scl::SclIdent ident, Scl::SclTemplateBody body) {
			Scl::SclKeyword extendsKeyword = Scl::SclEmit.Instance.Keyword(Scl::Keyword.Extends);
			// Builds the parent name Enumeration as a one-identifier qualified id.
			Scl::SclQualId enumerationQualId = new Scl.SclQualId(this.GetSequence(new List<Scl::SclIdent>() { ScalaEnumerationClass }, ToDot, 29));
			List<Scl::SclTemplateStat> templateStats = body.TemplateStats.ToList();
			// The whole enum body is rewritten into block statements. These are passed as the
			// single block argument to the Enumeration constructor, and the template itself gets
			// no body, so the original members survive only as these statements.
			IList<Scl::SclBlockStat> blockStats = GetEnumBlockStats(templateStats, ident);
			Scl::SclBlock block = new Scl::SclBlock(this.GetSequence(blockStats, ToSemi, 21), Option.Empty);
			var blockExpr = new Scl::SclBlockExprBlock(Scl::Punctuator.Lbrace, block, Scl::Punctuator.Rbrace);
			var argExprBlockExpr = new Scl::SclArgumentExprsBlockExpr(blockExpr);
			List<Scl::SclArgumentExprs> argExprs = new List<Scl::SclArgumentExprs>() { argExprBlockExpr };
			var constr = new Scl::SclConstr(GetAnnotType(enumerationQualId, null), argExprs);
			var parents = new Scl::SclClassParents(constr, new List<Scl::SclWithAnnotType>());
			Scl::SclClassTemplate template = new Scl::SclClassTemplate(Option.Empty, parents, Option.Empty);
			return new Scl::SclClassTemplateOptClassTemplate(extendsKeyword, template);
		}
		IList<Scl::SclBlockStat> GetEnumBlockStats(IReadOnlyList<Scl::SclTemplateStat> templateStats, Scl::SclIdent enumIdent) {
			// The type alias comes first, so it precedes every value assignment in the block.
			List<Scl::SclBlockStat> blockStats = new List<Scl::SclBlockStat>() { GetTypeEnumAssignment(enumIdent) };
			blockStats.AddRange(GetEnumValueAssignments(templateStats));
			return blockStats;
		}
		IList<Scl::SclBlockStatDef> GetEnumValueAssignments(IReadOnlyList<Scl::SclTemplateStat> templateStats) {
			List<Scl::SclBlockStatDef> blockStatAssignments = new List<Scl::SclBlockStatDef>();
			foreach (var t in templateStats) {
				// Only declaration statements are treated as enum constants, and only the first
				// identifier of each is used. Any other template statement is dropped.
				if (t is Scl::SclTemplateStatDcl templateStatDcl) {
					blockStatAssignments.Add(GetEnumValueAssignment(
						((string)(templateStatDcl.Dcl as Scl::SclDclValDcl).ValDcl.Ids.Ids.FirstOrDefault())
						));
				}
			}
			return blockStatAssignments;
		}
			
		/// <summary>
		/// Builds "type &lt;EnumName&gt; = Value" as a type definition whose right side is a
		/// compound type with the single unannotated type Value. For an enum Color this yields
		/// "type Color = Value".
		/// </summary>
		Scl::SclBlockStatDef GetTypeEnumAssignment(Scl::SclIdent enumIdent) {
			Scl::SclPath1Id valuePath1Id = Scl::SclEmit.Instance.Path1Id(Scl::SclEmit.Instance.Ident(EnumValue));
			Sequence<Scl::SclPath1, Scl::SclDot> valuePath1 = GetSequence<Scl::SclPath1, Scl::SclDot>(new List<Scl::SclPath1>() { valuePath1Id }, ToDot, 20);
			var withList = new List<Scl::SclAnnotType>{ new Scl::SclAnnotType(new Scl::SclSimpleTypeStableId(new Scl.SclStableId(valuePath1)), new List<Scl.SclAnnotation>().ToSeq()) };
			Sequence<Scl::SclAnnotType, Scl::SclWith> withAnnotTypes = GetSequence(withList, ToWith, 20);
			var infixOperator = Scl::SclEmit.Instance.Operator(Scl::Operator.Assign);
			var infixType = new Scl.SclInfixType(new Scl::SclCompoundTypeAnnotType(withAnnotTypes, Option.Empty), new List<Scl::SclIdCompoundType>().ToSeq());
			var typeTree = new Scl::SclTypeInfixType(infixType, Option.Empty);
			var typeDef = new Scl::SclTypeDef(enumIdent, Option.Empty, infixOperator, typeTree);
			var defTypeDef = new Scl::SclDefTypeDef(Scl::SclEmit.Instance.Keyword(Scl::Keyword.Type), typeDef);
			return new Scl::SclBlockStatDef(new List<Scl::SclAnnotation>().ToSeq(), Option.Empty, defTypeDef);
		}
		#endregion
	}
}
