#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class DtsxComponentConnectionMatcher : BaseTypeMatcher
		{
			public DtsxComponentConnectionMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ConnectionManagerIDPropMatcher)
			{
				this.RefIdPropMatcher = RefIdPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.ConnectionManagerIDPropMatcher = ConnectionManagerIDPropMatcher;
			}
			
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is DtsxComponentConnection)
				{
					DtsxComponentConnection target_1 = (DtsxComponentConnection)compound;
					result = new MatchResult(true);
					var r_1 = RefIdPropMatcher.MatchCompound(target_1.RefId);
					if (!r_1.Success)
						return r_1;
					result = result.Combine(r_1);
					if (target_1.Name.HasValue && NamePropMatcher.Specified)
						r_1 = NamePropMatcher.Matcher.MatchCompound(target_1.Name.Value);
					else if (target_1.Name.HasValue == false && NamePropMatcher.Specified == false) r_1 = new MatchResult(true);
					else r_1 = MatchResult.Fail;
					if (!r_1.Success)
						return r_1;
					result = result.Combine(r_1);
					if (target_1.Description.HasValue && DescriptionPropMatcher.Specified)
						r_1 = DescriptionPropMatcher.Matcher.MatchCompound(target_1.Description.Value);
					else if (target_1.Description.HasValue == false && DescriptionPropMatcher.Specified == false) r_1 = new MatchResult(true);
					else r_1 = MatchResult.Fail;
					if (!r_1.Success)
						return r_1;
					result = result.Combine(r_1);
					if (target_1.ConnectionManagerID.HasValue && ConnectionManagerIDPropMatcher.Specified)
						r_1 = ConnectionManagerIDPropMatcher.Matcher.MatchCompound(target_1.ConnectionManagerID.Value);
					else if (target_1.ConnectionManagerID.HasValue == false && ConnectionManagerIDPropMatcher.Specified == false) r_1 = new MatchResult(true);
					else r_1 = MatchResult.Fail;
					if (!r_1.Success)
						return r_1;
					result = result.Combine(r_1);
				}
				else result = MatchResult.Fail;
				return result;
			}
			
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is DtsxComponentConnection)
				{
					DtsxComponentConnection target_2 = (DtsxComponentConnection)compound;
					foreach (var bs_1 in RefIdPropMatcher.MultiMatchCompound(target_2.RefId, bs, ctxt))
					{
						bs = bs_1;
						IEnumerable<IMatchResult> MResult3;
						if (target_2.Name.HasValue && NamePropMatcher.Specified)
							MResult3 = NamePropMatcher.Matcher.MultiMatchCompound(target_2.Name.Value, bs, ctxt);
						else if (target_2.Name.HasValue == false && NamePropMatcher.Specified == false) MResult3 = MatchResult.SingleElementSequence(bs);
						else break;
						foreach (var bs_2 in MResult3)
						{
							bs = bs_2;
							IEnumerable<IMatchResult> MResult4;
							if (target_2.Description.HasValue && DescriptionPropMatcher.Specified)
								MResult4 = DescriptionPropMatcher.Matcher.MultiMatchCompound(target_2.Description.Value, bs, ctxt);
							else if (target_2.Description.HasValue == false && DescriptionPropMatcher.Specified == false) MResult4 = MatchResult.SingleElementSequence(bs);
							else yield break;
							foreach (var bs_3 in MResult4)
							{
								bs = bs_3;
								IEnumerable<IMatchResult> MResult5;
								if (target_2.ConnectionManagerID.HasValue && ConnectionManagerIDPropMatcher.Specified)
									MResult5 = ConnectionManagerIDPropMatcher.Matcher.MultiMatchCompound(target_2.ConnectionManagerID.Value, bs, ctxt);
								else if (target_2.ConnectionManagerID.HasValue == false && ConnectionManagerIDPropMatcher.Specified == false) MResult5 = MatchResult.SingleElementSequence(bs);
								else yield break;
								foreach (var bs_4 in MResult5)
								{
									bs = bs_4;
									yield return bs;
								}
							}
						}
					}
				}
			}
			
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxComponentConnection _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RefId` :");
				RefIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description` :");
				DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ConnectionManagerID` :");
				ConnectionManagerIDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class DtsxConnectionManagerMatcher : BaseTypeMatcher
		{
			OptionMatcher RetainPropMatcher;
			OptionMatcher ConnectionStringPropMatcher;
			OptionMatcher FileUsageTypePropMatcher;
			OptionMatcher FormatPropMatcher;
			OptionMatcher LocaleIDPropMatcher;
			OptionMatcher UnicodePropMatcher;
			OptionMatcher HeaderRowsToSkipPropMatcher;
			OptionMatcher HeaderRowDelimiterPropMatcher;
			OptionMatcher ColumnNamesInFirstDataRowPropMatcher;
			OptionMatcher RowDelimiterPropMatcher;
			OptionMatcher DataRowsToSkipPropMatcher;
			OptionMatcher TextQualifierPropMatcher;
			OptionMatcher CodePagePropMatcher;
			OptionMatcher ServerNamePropMatcher;
			OptionMatcher UseFilePropMatcher;
			OptionMatcher UseEncryptionPropMatcher;
			OptionMatcher RetainDataPropMatcher;
			ISeqMatcher<DtsxFlatFileColumn> FlatFileColumnsPropMatcher;
			
			
			public DtsxConnectionManagerMatcher(OptionMatcher RetainPropMatcher, OptionMatcher ConnectionStringPropMatcher, OptionMatcher FileUsageTypePropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher UnicodePropMatcher, OptionMatcher HeaderRowsToSkipPropMatcher, OptionMatcher HeaderRowDelimiterPropMatcher, OptionMatcher ColumnNamesInFirstDataRowPropMatcher, OptionMatcher RowDelimiterPropMatcher, OptionMatcher DataRowsToSkipPropMatcher, OptionMatcher TextQualifierPropMatcher, OptionMatcher CodePagePropMatcher, OptionMatcher ServerNamePropMatcher, OptionMatcher UseFilePropMatcher, OptionMatcher UseEncryptionPropMatcher, OptionMatcher RetainDataPropMatcher, ISeqMatcher<DtsxFlatFileColumn> FlatFileColumnsPropMatcher)
			{
				this.RetainPropMatcher = RetainPropMatcher;
				this.ConnectionStringPropMatcher = ConnectionStringPropMatcher;
				this.FileUsageTypePropMatcher = FileUsageTypePropMatcher;
				this.FormatPropMatcher = FormatPropMatcher;
				this.LocaleIDPropMatcher = LocaleIDPropMatcher;
				this.UnicodePropMatcher = UnicodePropMatcher;
				this.HeaderRowsToSkipPropMatcher = HeaderRowsToSkipPropMatcher;
				this.HeaderRowDelimiterPropMatcher = HeaderRowDelimiterPropMatcher;
				this.ColumnNamesInFirstDataRowPropMatcher = ColumnNamesInFirstDataRowPropMatcher;
				this.RowDelimiterPropMatcher = RowDelimiterPropMatcher;
				this.DataRowsToSkipPropMatcher = DataRowsToSkipPropMatcher;
				this.TextQualifierPropMatcher = TextQualifierPropMatcher;
				this.CodePagePropMatcher = CodePagePropMatcher;
				this.ServerNamePropMatcher = ServerNamePropMatcher;
				this.UseFilePropMatcher = UseFilePropMatcher;
				this.UseEncryptionPropMatcher = UseEncryptionPropMatcher;
				this.RetainDataPropMatcher = RetainDataPropMatcher;
				this.FlatFileColumnsPropMatcher = FlatFileColumnsPropMatcher;
			}
			
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is DtsxConnectionManager)
				{
					DtsxConnectionManager target_3 = (DtsxConnectionManager)compound;
					result = new MatchResult(true);
					IMatchResult r_2;
					if (target_3.Retain.HasValue && RetainPropMatcher.Specified)
						r_2 = RetainPropMatcher.Matcher.MatchCompound(target_3.Retain.Value);
					else if (target_3.Retain.HasValue == false && RetainPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.ConnectionString.HasValue && ConnectionStringPropMatcher.Specified)
						r_2 = ConnectionStringPropMatcher.Matcher.MatchCompound(target_3.ConnectionString.Value);
					else if (target_3.ConnectionString.HasValue == false && ConnectionStringPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.FileUsageType.HasValue && FileUsageTypePropMatcher.Specified)
						r_2 = FileUsageTypePropMatcher.Matcher.MatchCompound(target_3.FileUsageType.Value);
					else if (target_3.FileUsageType.HasValue == false && FileUsageTypePropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.Format.HasValue && FormatPropMatcher.Specified)
						r_2 = FormatPropMatcher.Matcher.MatchCompound(target_3.Format.Value);
					else if (target_3.Format.HasValue == false && FormatPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.LocaleID.HasValue && LocaleIDPropMatcher.Specified)
						r_2 = LocaleIDPropMatcher.Matcher.MatchCompound(target_3.LocaleID.Value);
					else if (target_3.LocaleID.HasValue == false && LocaleIDPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.Unicode.HasValue && UnicodePropMatcher.Specified)
						r_2 = UnicodePropMatcher.Matcher.MatchCompound(target_3.Unicode.Value);
					else if (target_3.Unicode.HasValue == false && UnicodePropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.HeaderRowsToSkip.HasValue && HeaderRowsToSkipPropMatcher.Specified)
						r_2 = HeaderRowsToSkipPropMatcher.Matcher.MatchCompound(target_3.HeaderRowsToSkip.Value);
					else if (target_3.HeaderRowsToSkip.HasValue == false && HeaderRowsToSkipPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.HeaderRowDelimiter.HasValue && HeaderRowDelimiterPropMatcher.Specified)
						r_2 = HeaderRowDelimiterPropMatcher.Matcher.MatchCompound(target_3.HeaderRowDelimiter.Value);
					else if (target_3.HeaderRowDelimiter.HasValue == false && HeaderRowDelimiterPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.ColumnNamesInFirstDataRow.HasValue && ColumnNamesInFirstDataRowPropMatcher.Specified)
						r_2 = ColumnNamesInFirstDataRowPropMatcher.Matcher.MatchCompound(target_3.ColumnNamesInFirstDataRow.Value);
					else if (target_3.ColumnNamesInFirstDataRow.HasValue == false && ColumnNamesInFirstDataRowPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.RowDelimiter.HasValue && RowDelimiterPropMatcher.Specified)
						r_2 = RowDelimiterPropMatcher.Matcher.MatchCompound(target_3.RowDelimiter.Value);
					else if (target_3.RowDelimiter.HasValue == false && RowDelimiterPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.DataRowsToSkip.HasValue && DataRowsToSkipPropMatcher.Specified)
						r_2 = DataRowsToSkipPropMatcher.Matcher.MatchCompound(target_3.DataRowsToSkip.Value);
					else if (target_3.DataRowsToSkip.HasValue == false && DataRowsToSkipPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.TextQualifier.HasValue && TextQualifierPropMatcher.Specified)
						r_2 = TextQualifierPropMatcher.Matcher.MatchCompound(target_3.TextQualifier.Value);
					else if (target_3.TextQualifier.HasValue == false && TextQualifierPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.CodePage.HasValue && CodePagePropMatcher.Specified)
						r_2 = CodePagePropMatcher.Matcher.MatchCompound(target_3.CodePage.Value);
					else if (target_3.CodePage.HasValue == false && CodePagePropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.ServerName.HasValue && ServerNamePropMatcher.Specified)
						r_2 = ServerNamePropMatcher.Matcher.MatchCompound(target_3.ServerName.Value);
					else if (target_3.ServerName.HasValue == false && ServerNamePropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.UseFile.HasValue && UseFilePropMatcher.Specified)
						r_2 = UseFilePropMatcher.Matcher.MatchCompound(target_3.UseFile.Value);
					else if (target_3.UseFile.HasValue == false && UseFilePropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.UseEncryption.HasValue && UseEncryptionPropMatcher.Specified)
						r_2 = UseEncryptionPropMatcher.Matcher.MatchCompound(target_3.UseEncryption.Value);
					else if (target_3.UseEncryption.HasValue == false && UseEncryptionPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					if (target_3.RetainData.HasValue && RetainDataPropMatcher.Specified)
						r_2 = RetainDataPropMatcher.Matcher.MatchCompound(target_3.RetainData.Value);
					else if (target_3.RetainData.HasValue == false && RetainDataPropMatcher.Specified == false) r_2 = new MatchResult(true);
					else r_2 = MatchResult.Fail;
					if (!r_2.Success)
						return r_2;
					result = result.Combine(r_2);
					var r_3 = FlatFileColumnsPropMatcher.Match(0, target_3.FlatFileColumns);
					if (!r_3.Success)
						return r_3;
					result = result.Combine(r_3);
				}
				else result = MatchResult.Fail;
				return result;
			}
		}
	}
}
