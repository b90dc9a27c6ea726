using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {

    public partial class OraObjectNameMatcher : BaseTypeMatcher
    {

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraObjectName)
        {
          Miberia.Ora.Sql.Ast.OraObjectName comp = (Miberia.Ora.Sql.Ast.OraObjectName)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          propResult = ObjectPropMatcher.MatchAtom(comp.Object);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          propResult = ObjectNamePropMatcher.MatchCompound(comp.ObjectName);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraObjectName)
        {
          Miberia.Ora.Sql.Ast.OraObjectName comp = (Miberia.Ora.Sql.Ast.OraObjectName)compound;

          foreach (IMatchResult objBs in ObjectPropMatcher.MultiMatchAtom((Zenletia.Common.AST.Atom)comp.Object, partialResultBs, ctxt))
          {
            partialResultBs = objBs;
            foreach (IMatchResult objNBs in ObjectNamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)comp.ObjectName, partialResultBs, ctxt))
            {
              partialResultBs = objNBs;
              yield return partialResultBs;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraObjectName _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.Object` :");
            ObjectPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.ObjectName` :");
            ObjectNamePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public class OraObjectPrivilegeMatcher : BaseTypeMatcher
    {

      public OraObjectPrivilegeMatcher(IMatcher ObjectPropMatcher)
      {
        this.ObjectPropMatcher = ObjectPropMatcher;
      }

      private IMatcher ObjectPropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraObjectPrivilege)
        {
          Miberia.Ora.Sql.Ast.OraObjectPrivilege comp = (Miberia.Ora.Sql.Ast.OraObjectPrivilege)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          propResult = ObjectPropMatcher.MatchAtom(comp.Object);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraObjectPrivilege)
        {
          Miberia.Ora.Sql.Ast.OraObjectPrivilege comp = (Miberia.Ora.Sql.Ast.OraObjectPrivilege)compound;

          foreach (IMatchResult objBs in ObjectPropMatcher.MultiMatchAtom((Zenletia.Common.AST.Atom)comp.Object, partialResultBs, ctxt))
          {
            partialResultBs = objBs;
            yield return partialResultBs;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraObjectPrivilege _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.Object` :");
            ObjectPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public class OraOnMiningClauseMatcher : BaseTypeMatcher
    {

      public OraOnMiningClauseMatcher(IMatcher ObjectNamePropMatcher)
      {
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
      }

      private IMatcher ObjectNamePropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraOnMiningClause)
        {
          Miberia.Ora.Sql.Ast.OraOnMiningClause comp = (Miberia.Ora.Sql.Ast.OraOnMiningClause)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          propResult = ObjectNamePropMatcher.MatchCompound(comp.ObjectName);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraOnMiningClause)
        {
          Miberia.Ora.Sql.Ast.OraOnMiningClause comp = (Miberia.Ora.Sql.Ast.OraOnMiningClause)compound;

          foreach (IMatchResult objNBs in ObjectNamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)comp.ObjectName, partialResultBs, ctxt))
          {
            partialResultBs = objNBs;
            yield return partialResultBs;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraOnMiningClause _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.ObjectName` :");
            ObjectNamePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public class OraSqlTranslationProfileObjectMatcher : BaseTypeMatcher
    {

      public OraSqlTranslationProfileObjectMatcher()
      {
      }



      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject)
        {
          Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject comp = (Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;


          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject)
        {
          Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject comp = (Miberia.Ora.Sql.Ast.OraSqlTranslationProfileObject)compound;

          yield return partialResultBs;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraSqlTranslationProfileObject _");
        builder.Append(")");
      }

    }

    public class OraDropBehaviorMatcher : BaseTypeMatcher
    {

      public OraDropBehaviorMatcher()
      {
      }



      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraDropBehavior)
        {
          Miberia.Ora.Sql.Ast.OraDropBehavior comp = (Miberia.Ora.Sql.Ast.OraDropBehavior)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;


          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraDropBehavior)
        {
          Miberia.Ora.Sql.Ast.OraDropBehavior comp = (Miberia.Ora.Sql.Ast.OraDropBehavior)compound;

          yield return partialResultBs;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDropBehavior _");
        builder.Append(")");
      }

    }

    public class OraDropPackageMatcher : BaseTypeMatcher
    {

      public OraDropPackageMatcher(OptionMatcher BodyPropMatcher, IMatcher PackageNamePropMatcher)
      {
        this.BodyPropMatcher = BodyPropMatcher;
        this.PackageNamePropMatcher = PackageNamePropMatcher;
      }

      private OptionMatcher BodyPropMatcher;

      private IMatcher PackageNamePropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraDropPackage)
        {
          Miberia.Ora.Sql.Ast.OraDropPackage comp = (Miberia.Ora.Sql.Ast.OraDropPackage)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          if (comp.Body.HasValue && BodyPropMatcher.Specified)
            propResult = BodyPropMatcher.Matcher.MatchAtom(comp.Body.Value);
          else if ((!comp.Body.HasValue) && !BodyPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          propResult = PackageNamePropMatcher.MatchCompound(comp.PackageName);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraDropPackage)
        {
          Miberia.Ora.Sql.Ast.OraDropPackage comp = (Miberia.Ora.Sql.Ast.OraDropPackage)compound;

          IEnumerable<IMatchResult> BodyBss;
          if (comp.Body.HasValue && BodyPropMatcher.Specified)
            BodyBss = (BodyPropMatcher.Matcher.MultiMatchAtom(comp.Body.Value, partialResultBs, ctxt));
          else if ((!comp.Body.HasValue) && !BodyPropMatcher.Specified)
            // A missing value optional in the pattern should match to anything
            BodyBss = (MatchResult.SingleElementSequence(partialResultBs));
          else
            yield break;
          foreach (IMatchResult BodyBs in BodyBss)
          {
            partialResultBs = BodyBs;

            foreach (IMatchResult PackageNameBs in PackageNamePropMatcher.MultiMatchCompound(comp.PackageName, partialResultBs, ctxt))
            {
              partialResultBs = PackageNameBs;
              yield return partialResultBs;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDropPackage _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.Body` :");
            BodyPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.PackageName` :");
            PackageNamePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public class OraDropSynonymMatcher : BaseTypeMatcher
    {

      public OraDropSynonymMatcher(OptionMatcher PublicPropMatcher, IMatcher SynonymNamePropMatcher, ISeqMatcher<Miberia.Ora.Sql.Ast.IOraDropSynonymOption> DropSynonymOptionsPropMatcher)
      {
        this.PublicPropMatcher = PublicPropMatcher;
        this.SynonymNamePropMatcher = SynonymNamePropMatcher;
        this.DropSynonymOptionsPropMatcher = DropSynonymOptionsPropMatcher;
      }

      private OptionMatcher PublicPropMatcher;

      private IMatcher SynonymNamePropMatcher;

      private ISeqMatcher<Miberia.Ora.Sql.Ast.IOraDropSynonymOption> DropSynonymOptionsPropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraDropSynonym)
        {
          Miberia.Ora.Sql.Ast.OraDropSynonym comp = (Miberia.Ora.Sql.Ast.OraDropSynonym)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          if (comp.Public.HasValue && PublicPropMatcher.Specified)
            propResult = PublicPropMatcher.Matcher.MatchAtom(comp.Public.Value);
          else if ((!comp.Public.HasValue) && !PublicPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          propResult = SynonymNamePropMatcher.MatchCompound(comp.SynonymName);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          propResult = DropSynonymOptionsPropMatcher.Match(0, comp.DropSynonymOptions);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraDropSynonym)
        {
          Miberia.Ora.Sql.Ast.OraDropSynonym comp = (Miberia.Ora.Sql.Ast.OraDropSynonym)compound;

          IEnumerable<IMatchResult> PublicBss;
          if (comp.Public.HasValue && PublicPropMatcher.Specified)
            PublicBss = (PublicPropMatcher.Matcher.MultiMatchAtom(comp.Public.Value, partialResultBs, ctxt));
          else if ((!comp.Public.HasValue) && !PublicPropMatcher.Specified)
            // A missing value optional in the pattern should match to anything
            PublicBss = (MatchResult.SingleElementSequence(partialResultBs));
          else
            yield break;
          foreach (IMatchResult PublicBs in PublicBss)
          {
            partialResultBs = PublicBs;

            foreach (IMatchResult SynonymNameBs in SynonymNamePropMatcher.MultiMatchCompound(comp.SynonymName, partialResultBs, ctxt))
            {
              partialResultBs = SynonymNameBs;

              foreach (IMatchResult DropSynonymOptionsBs in DropSynonymOptionsPropMatcher.MultiMatch(0, comp.DropSynonymOptions, partialResultBs, ctxt))
              {
                partialResultBs = DropSynonymOptionsBs;
                yield return partialResultBs;
              }
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDropSynonym _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.Public` :");
            PublicPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.SynonymName` :");
            SynonymNamePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.DropSynonymOptions` :");
            DropSynonymOptionsPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public class OraDropSynonymForceOptionMatcher : BaseTypeMatcher
    {

      public OraDropSynonymForceOptionMatcher()
      {
      }



      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraDropSynonymForceOption)
        {
          Miberia.Ora.Sql.Ast.OraDropSynonymForceOption comp = (Miberia.Ora.Sql.Ast.OraDropSynonymForceOption)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;


          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraDropSynonymForceOption)
        {
          Miberia.Ora.Sql.Ast.OraDropSynonymForceOption comp = (Miberia.Ora.Sql.Ast.OraDropSynonymForceOption)compound;

          yield return partialResultBs;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDropSynonymForceOption _");
        builder.Append(")");
      }

    }

    public class OraDropTypeMatcher : BaseTypeMatcher
    {

      public OraDropTypeMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher TypeNamePropMatcher, OptionMatcher ForceOrValidatePropMatcher)
      {
        this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
        this.TypeNamePropMatcher = TypeNamePropMatcher;
        this.ForceOrValidatePropMatcher = ForceOrValidatePropMatcher;
      }

      private OptionMatcher IfNotExistsPropMatcher;

      private IMatcher TypeNamePropMatcher;

      private OptionMatcher ForceOrValidatePropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraDropType)
        {
          Miberia.Ora.Sql.Ast.OraDropType comp = (Miberia.Ora.Sql.Ast.OraDropType)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          if (comp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
            propResult = IfNotExistsPropMatcher.Matcher.MatchCompound(comp.IfNotExists.Value);
          else if ((!comp.IfNotExists.HasValue) && !IfNotExistsPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          propResult = TypeNamePropMatcher.MatchCompound(comp.TypeName);
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          if (comp.ForceOrValidate.HasValue && ForceOrValidatePropMatcher.Specified)
            propResult = ForceOrValidatePropMatcher.Matcher.MatchAtom(comp.ForceOrValidate.Value);
          else if ((!comp.ForceOrValidate.HasValue) && !ForceOrValidatePropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult partialResultBs = currBs;
        if (compound is Miberia.Ora.Sql.Ast.OraDropType)
        {
          Miberia.Ora.Sql.Ast.OraDropType comp = (Miberia.Ora.Sql.Ast.OraDropType)compound;

          IEnumerable<IMatchResult> IfNotExistsBss;
          if (comp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
            IfNotExistsBss = (IfNotExistsPropMatcher.Matcher.MultiMatchCompound(comp.IfNotExists.Value, partialResultBs, ctxt));
          else if ((!comp.IfNotExists.HasValue) && !IfNotExistsPropMatcher.Specified)
            // A missing value optional in the pattern should match to anything
            IfNotExistsBss = (MatchResult.SingleElementSequence(partialResultBs));
          else
            yield break;
          foreach (IMatchResult IfNotExistsBs in IfNotExistsBss)
          {
            partialResultBs = IfNotExistsBs;

            foreach (IMatchResult TypeNameBs in TypeNamePropMatcher.MultiMatchCompound(comp.TypeName, partialResultBs, ctxt))
            {
              partialResultBs = TypeNameBs;

              IEnumerable<IMatchResult> ForceOrValidateBss;
              if (comp.ForceOrValidate.HasValue && ForceOrValidatePropMatcher.Specified)
                ForceOrValidateBss = (ForceOrValidatePropMatcher.Matcher.MultiMatchAtom(comp.ForceOrValidate.Value, partialResultBs, ctxt));
              else if ((!comp.ForceOrValidate.HasValue) && !ForceOrValidatePropMatcher.Specified)
                // A missing value optional in the pattern should match to anything
                ForceOrValidateBss = (MatchResult.SingleElementSequence(partialResultBs));
              else
                yield break;
              foreach (IMatchResult ForceOrValidateBs in ForceOrValidateBss)
              {
                partialResultBs = ForceOrValidateBs;
                yield return partialResultBs;
              }
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDropType _");
        builder.Append(": (");
        {
          builder.Append("(");
          {
            builder.Append("@`_.IfNotExists` :");
            IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.TypeName` :");
            TypeNamePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          {
            builder.Append("@`_.ForceOrValidate` :");
            ForceOrValidatePropMatcher.GenerateMatchinePattern(builder);
          }
          builder.Append(")");
        }
        builder.Append(")");
        builder.Append(")");
      }

    }

    public partial class OraErrorLoggingClauseMatcher : BaseTypeMatcher
    {

      public OraErrorLoggingClauseMatcher(OptionMatcher IntoPropMatcher, OptionMatcher IntoNamePropMatcher, OptionMatcher ExprPropMatcher, OptionMatcher RejectLimitPropMatcher)
      {
        this.IntoPropMatcher = IntoPropMatcher;
        this.IntoNamePropMatcher = IntoNamePropMatcher;
        this.ExprPropMatcher = ExprPropMatcher;
        this.RejectLimitPropMatcher = RejectLimitPropMatcher;
      }

      private OptionMatcher IntoPropMatcher;

      private OptionMatcher IntoNamePropMatcher;

      private OptionMatcher ExprPropMatcher;

      private OptionMatcher RejectLimitPropMatcher;

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Miberia.Ora.Sql.Ast.OraErrorLoggingClause)
        {
          Miberia.Ora.Sql.Ast.OraErrorLoggingClause comp = (Miberia.Ora.Sql.Ast.OraErrorLoggingClause)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult propResult;

          if (comp.Into.HasValue && IntoPropMatcher.Specified)
            propResult = IntoPropMatcher.Matcher.MatchAtom(comp.Into.Value);
          else if ((!comp.Into.HasValue) && !IntoPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          if (comp.IntoName.HasValue && IntoNamePropMatcher.Specified)
            propResult = IntoNamePropMatcher.Matcher.MatchCompound(comp.IntoName.Value);
          else if ((!comp.IntoName.HasValue) && !IntoNamePropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          if (comp.Expr.HasValue && ExprPropMatcher.Specified)
            propResult = ExprPropMatcher.Matcher.MatchCompound(comp.Expr.Value);
          else if ((!comp.Expr.HasValue) && !ExprPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          if (comp.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
            propResult = RejectLimitPropMatcher.Matcher.MatchCompound(comp.RejectLimit.Value);
          else if ((!comp.RejectLimit.HasValue) && !RejectLimitPropMatcher.Specified)
            propResult = new MatchResult(true);
          else
            propResult = MatchResult.Fail;
          if (!propResult.Success) return propResult;
          result = result.Combine(propResult);

          return result;
        }
        else
          return MatchResult.Fail;
      }

    }
  }

}
