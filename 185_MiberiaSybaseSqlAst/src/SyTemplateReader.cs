/*
 * Builds a table that maps section names to arrays of SyConstants values. Setup overrides the
 * TSqlTemplateReader hook and returns a new dictionary on each call.
 */
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
 

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// The attribute leaves this class out of code coverage measurement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SyTemplateReader: TSqlTemplateReader
	{
	

		protected override Dictionary<string, int[]> Setup()
		{
			// Starts empty on each call, so repeated Setup calls never share one dictionary.
			Dictionary<string, int[]> sections = new Dictionary<string, int[]>();


			// Dictionary.Add throws ArgumentException on a repeated key, so each section name may
			// be added only once.
			sections.Add("Atom", new int[]{
				  SyConstants.Operator, SyConstants.BinaryOperator, SyConstants.Punctuator});
			// BinaryOperator is also listed under Atom, so one constant can belong to more than
			// one section.
			sections.Add("Operator", new int[]{
				  SyConstants.BinaryOperator});
sections.Add("TableVersionName", new int[]{
				  SyConstants.NoneTableVersionName, SyConstants.OldFinalTableVersionName});
			sections.Add("Keyword", new int[]{
				  SyConstants.CurrentValueKeyword, SyConstants.FileValueKeyword, SyConstants.LockTypeKeyword, SyConstants.MessageLogTypeKeyword, SyConstants.MessageTypeKeyword, 
				  SyConstants.ObjectNameKeyword, SyConstants.PartitionSubpartitionKeyword, SyConstants.StripModeKeyword, SyConstants.TextBcpKeyword});
			// This section lists MessageLogDestination, CommentOnForeignKey and FirstClause, which
			// are node kinds that also have delegates in SyDelegateProvider.
			sections.Add("Compound", new int[]{
				  SyConstants.ObjectName, SyConstants.AtLocation, SyConstants.CompositePartitioningScheme, SyConstants.HashPartitioningScheme, SyConstants.InDbSpace, 
				  SyConstants.Lock, SyConstants.PartitionBy, SyConstants.PartitionSubpartitionOption, SyConstants.PartitionElement, SyConstants.RangePartitionDeclaration, 
				  SyConstants.RangePartitioningScheme, SyConstants.RLV, SyConstants.WithTableOption, SyConstants.ForceIndex, SyConstants.MessageClientDestination, 
				  SyConstants.MessageClientType, SyConstants.MessageConsoleDestination, SyConstants.MessageDebugOnly, SyConstants.MessageDestination, SyConstants.MessageLogDestination, 
				  SyConstants.CommentOnForeignKey, SyConstants.FirstClause});
			// The caller receives the filled dictionary with its six sections.
			return sections;
		}

		
	}
}
