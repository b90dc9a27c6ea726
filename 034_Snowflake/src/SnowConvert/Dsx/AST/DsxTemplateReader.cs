/*
 * Sets up a template reader for DSX nodes. It maps the category names Atom, Compound and
 * TopLevelElement to sets of DsxConstants node kinds.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Dsx.AST;

[ExcludeFromCodeCoverage]
public class DsxTemplateReader : TemplateReader
{
	/// <summary>
	/// The dictionary is built again on each call, and its keys are case-sensitive string literals.
	/// </summary>
	protected override Dictionary<string, int[]> Setup()
	{
            // Atom lists four token kinds, and Compound lists seventeen. All eleven
            // TopLevelElement kinds also appear under Compound. The Compound kinds Comment,
            // Property, Record, SubRecord, TerminatorBlock and Unit are the only ones not listed
            // as top level.
            return new Dictionary<string,int[]>{
                {
"Atom",
new int[] {
DsxConstants.Ident,
DsxConstants.Keyword,
DsxConstants.Literal,
DsxConstants.Punctuator
            }
            },
                {
"Compound",
new int[] {
DsxConstants.BpBinary,
DsxConstants.BpSource,
DsxConstants.Comment,
DsxConstants.ExecJob,
DsxConstants.Header,
DsxConstants.Job,
DsxConstants.ParameterSets,
DsxConstants.Property,
DsxConstants.Record,
DsxConstants.Routines,
DsxConstants.Script,
DsxConstants.SharedContainer,
DsxConstants.StageTypes,
DsxConstants.SubRecord,
DsxConstants.TableDefs,
DsxConstants.TerminatorBlock,
DsxConstants.Unit
            }
            },
                {
"TopLevelElement",
new int[] {
DsxConstants.BpBinary,
DsxConstants.BpSource,
DsxConstants.ExecJob,
DsxConstants.Header,
DsxConstants.Job,
DsxConstants.ParameterSets,
DsxConstants.Routines,
DsxConstants.Script,
DsxConstants.SharedContainer,
DsxConstants.StageTypes,
DsxConstants.TableDefs
            }
            }        };
	}
}
