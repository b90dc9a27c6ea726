/*
 * Converts a group of testbed state records to and from MessagePack arrays, where each element's
 * position in the array serves as its field key. One nested formatter class exists per record
 * type. Serialize writes nil for a null record. Otherwise it writes a fixed-length array header
 * and then the fields in a set order, handing each non-boolean field to the formatter that
 * options.Resolver returns for its type. Deserialize follows the same positions: it returns null
 * on nil, raises the reader depth, reads the elements by index into locals, skips unknown
 * positions, builds the record and then lowers the depth. The writer and reader of a type must
 * agree on every position, so moving a field on one side only corrupts every stored payload.
 */
#pragma warning disable CS8618
#pragma warning disable CS8601
#pragma warning disable CS0105
using global::Snowflake.SnowConvert.Testbed.State;
using global::MessagePack;

namespace MessagePack
{
	using System;
	using global::MessagePack;
	
	
	internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
	{
		internal partial class Snowflake
		{
			internal partial class SnowConvert
			{
				internal partial class Testbed
				{
					internal partial class State
					{
						
						internal sealed partial class InsertTargetDerivationStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState>
						{
							
							/// <summary>
							/// Reads up to four positions: 0 is TargetColumn, 1 is FromColumn, 2 is
							/// an ExprState and 3 is Unevaluable. A two-element payload leaves
							/// Expression and Unevaluable null.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								// A nil token stands for a whole null record. It is consumed here,
								// so neither an array header read nor a depth change follows.
								if (reader.TryReadNil())
								{
									return null;
								}
								
								// DepthStep raises reader.Depth and throws once the depth limit in
								// the security options is passed. This bounds recursion through
								// nested records such as the ExprState at position 2.
								options.Security.DepthStep(ref reader);
								// Taken once so that every field lookup below uses the resolver
								// the caller supplied in options.
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// ReadArrayHeader expects an array token, so this reader cannot
								// read a record written in map form.
								int size = reader.ReadArrayHeader();
								// Each local starts at default, so any position missing from a
								// shorter array leaves its property null.
								string targetColumn = default;
								string fromColumn = default;
								global::Snowflake.SnowConvert.Testbed.State.ExprState expression = default;
								string unevaluable = default;
								// The loop runs to the stored element count, not to the number of
								// known fields, so a payload with extra trailing elements still
								// parses.
								for (int i = 0; i < size; i++)
								{
									// The array index is the field key: index i here must match
									// the i-th value the writer emitted.
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											// GetFormatterWithVerify throws when the resolver has
											// no formatter for the requested type, rather than
											// returning null.
											targetColumn = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											fromColumn = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 2:
											// Looking up the ExprState formatter through the
											// resolver lets the options decide how it is read. Any
											// depth step it takes counts against the same limit.
											expression = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
											continue;
										case 3:
											unevaluable = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										// An unknown position, for example index 4 in a
										// five-element array, is consumed whole so the reader
										// stays on the next element. The break only leaves the
										// switch, and the loop goes on.
										default:
											reader.Skip();
											break;
									}
								}
								
								// The record is built only after every element is read, so its
								// properties must be settable from this code.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState
								{
									TargetColumn = targetColumn,
									FromColumn = fromColumn,
									Expression = expression,
									Unevaluable = unevaluable,
								};
								// Undoes the DepthStep above so that records read after this one
								// start from the same depth.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles InsertTargetState as six positions: 0 the target table, 1 the
						/// column list, 2 the statement-constant columns, 3 the group-by columns, 4
						/// a nullable group-by flag and 5 the derivation list.
						/// </summary>
						internal sealed class InsertTargetStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.InsertTargetState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.InsertTargetState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								// A null record becomes a single nil token, which Deserialize maps
								// back to null before reading any header.
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// The count in the header must equal the number of field writes
								// below. A mismatch would shift later values in the enclosing
								// stream into the wrong slots.
								writer.WriteArrayHeader(6);
								// Fields are written in key order 0 to 5, and Deserialize assigns
								// them by these same positions.
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TargetTable, options);
								// The list formatter from the resolver writes each
								// InsertTargetColumnState element through the formatter the
								// resolver supplies for that element type.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState>>().Serialize(ref writer, value.Columns, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.StatementConstantColumns, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.GroupByColumns, options);
								// Because bool? is written through the resolver, a null flag is
								// kept as nil and stays distinct from false.
								formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.GroupByComplete, options);
								// Each derivation in the list is written as the four-element array
								// that the InsertTargetDerivationState Deserialize above reads
								// back.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState>>().Serialize(ref writer, value.Derivations, options);
							}

							/// <summary>
							/// Reads the six positions written by Serialize. For example, a
							/// four-element payload fills the table and the three column lists and
							/// leaves GroupByComplete and Derivations null.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.InsertTargetState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								// Raised before any nested column or derivation list is read, so
								// those reads count one level deeper.
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// The element count comes from the payload, not from the six
								// fields this type knows.
								int size = reader.ReadArrayHeader();
								string targetTable = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState> columns = default;
								global::System.Collections.Generic.IReadOnlyList<string> statementConstantColumns = default;
								global::System.Collections.Generic.IReadOnlyList<string> groupByColumns = default;
								// The default for bool? is null, not false, so a missing position
								// 4 reads as unset.
								bool? groupByComplete = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState> derivations = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											targetTable = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											columns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState>>().Deserialize(ref reader, options);
											continue;
										case 2:
											statementConstantColumns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 3:
											groupByColumns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 4:
											// The nullable formatter accepts nil, so a null
											// written by Serialize round-trips as null.
											groupByComplete = formatterResolver.GetFormatterWithVerify<bool?>().Deserialize(ref reader, options);
											continue;
										case 5:
											// Each element goes through the derivation formatter,
											// which steps the depth on its own.
											derivations = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState>>().Deserialize(ref reader, options);
											continue;
										default:
											// Extra positions from a longer payload are skipped
											// whole so the loop stays aligned.
											reader.Skip();
											break;
									}
								}
								
								// The six locals, including any still at default, are copied into
								// a new InsertTargetState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.InsertTargetState
								{
									TargetTable = targetTable,
									Columns = columns,
									StatementConstantColumns = statementConstantColumns,
									GroupByColumns = groupByColumns,
									GroupByComplete = groupByComplete,
									Derivations = derivations,
								};
								// Balances the DepthStep taken at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles JointConstraintState as six positions: 0 Kind, 1 the parameter
						/// list, then Limit, DerivedFrom, LimitType and Unit as strings at 2 to 5.
						/// </summary>
						internal sealed class JointConstraintStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.JointConstraintState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.JointConstraintState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Six header slots match the six field writes that follow.
								writer.WriteArrayHeader(6);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Kind, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Parameters, options);
								// Limit is kept as a string, so its text round-trips unchanged,
								// with no numeric parsing here.
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Limit, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DerivedFrom, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LimitType, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Unit, options);
							}

							/// <summary>
							/// Reads the positions in the same order as Serialize above. Any of
							/// them missing from a short array stays null.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.JointConstraintState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// A payload whose header count is below six simply leaves the
								// trailing fields at null.
								int size = reader.ReadArrayHeader();
								string kind = default;
								global::System.Collections.Generic.IReadOnlyList<string> parameters = default;
								string limit = default;
								string derivedFrom = default;
								string limitType = default;
								string unit = default;
								// The index-to-field mapping here must match the write order in
								// Serialize.
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											kind = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											// The list of strings comes back as whatever
											// IReadOnlyList implementation the resolver's
											// formatter builds.
											parameters = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 2:
											limit = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 3:
											derivedFrom = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 4:
											limitType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 5:
											unit = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										default:
											// Unknown trailing positions are skipped whole so that
											// any following data is still read correctly.
											reader.Skip();
											break;
									}
								}
								
								// The record is assembled only after the loop, from the locals.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.JointConstraintState
								{
									Kind = kind,
									Parameters = parameters,
									Limit = limit,
									DerivedFrom = derivedFrom,
									LimitType = limitType,
									Unit = unit,
								};
								// Returns the depth to its level at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles JsonDocumentColumnState as three positions: Name, Path and a
						/// plain bool AsJson.
						/// </summary>
						internal sealed class JsonDocumentColumnStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// For example, Name "a", Path "b" and AsJson true are written as a
								// three-element array: "a", "b", true.
								writer.WriteArrayHeader(3);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Path, options);
								// The non-nullable bool is written directly as a true or false
								// token, without going through the resolver.
								writer.Write(value.AsJson);
							}

							/// <summary>
							/// Reads Name and Path through the resolver and AsJson straight from
							/// the reader.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								int size = reader.ReadArrayHeader();
								string name = default;
								string path = default;
								// A payload of only two elements leaves AsJson false.
								bool asJson = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											path = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 2:
											// ReadBoolean reads the token in place and throws
											// unless it is a boolean, so a nil at position 2 fails
											// instead of becoming false.
											asJson = reader.ReadBoolean();
											continue;
										default:
											// Positions past index 2 are skipped whole.
											reader.Skip();
											break;
									}
								}
								
								// The three locals are copied into a new JsonDocumentColumnState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState
								{
									Name = name,
									Path = path,
									AsJson = asJson,
								};
								// Undoes the depth step taken at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles JsonDocumentState as seven positions: six strings (View,
						/// FilePath, FileOption, RootPath, ParentObject, ParentColumn) followed by
						/// the column list.
						/// </summary>
						internal sealed class JsonDocumentStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.JsonDocumentState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Seven header slots, one for each field write below.
								writer.WriteArrayHeader(7);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.View, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FilePath, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FileOption, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RootPath, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentObject, options);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentColumn, options);
								// The column list is written last, at position 6, and each element
								// is a three-element array.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState>>().Serialize(ref writer, value.Columns, options);
							}

							/// <summary>
							/// Reads the seven positions. The strings come first and the column
							/// list comes last.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.JsonDocumentState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// A six-element payload leaves Columns null.
								int size = reader.ReadArrayHeader();
								string view = default;
								string filePath = default;
								string fileOption = default;
								string rootPath = default;
								string parentObject = default;
								string parentColumn = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState> columns = default;
								// Each index is matched to the field the writer put at that
								// position.
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											view = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											filePath = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 2:
											fileOption = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 3:
											rootPath = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 4:
											parentObject = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 5:
											parentColumn = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 6:
											// Each element of the column list is read back through
											// the formatter the resolver supplies for
											// JsonDocumentColumnState.
											columns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState>>().Deserialize(ref reader, options);
											continue;
										default:
											// Anything past index 6 is skipped whole.
											reader.Skip();
											break;
									}
								}
								
								// The seven locals are copied into a new JsonDocumentState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.JsonDocumentState
								{
									View = view,
									FilePath = filePath,
									FileOption = fileOption,
									RootPath = rootPath,
									ParentObject = parentObject,
									ParentColumn = parentColumn,
									Columns = columns,
								};
								// Restores the depth at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles KeyUniverseClassState as eight positions: Name, a ValueKind, a
						/// nullable int MaxLength, nullable long IntegerLow and IntegerHigh, and
						/// then the Enum, Literals and Excluded string lists.
						/// </summary>
						internal sealed class KeyUniverseClassStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Eight header slots match the eight writes below.
								writer.WriteArrayHeader(8);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
								// How ValueKind is encoded depends on the formatter the resolver
								// returns for that enum type.
								formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.Generation.ValueKind>().Serialize(ref writer, value.Kind, options);
								formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.MaxLength, options);
								// The bounds are long?, so a missing bound is written as nil and
								// stays distinct from 0.
								formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerLow, options);
								formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerHigh, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Enum, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Literals, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Excluded, options);
							}

							/// <summary>
							/// Reads the eight positions in the writer's order.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								int size = reader.ReadArrayHeader();
								string name = default;
								// A missing position 1 leaves Kind at the enum's zero value.
								global::Snowflake.SnowConvert.Testbed.Generation.ValueKind kind = default;
								int? maxLength = default;
								long? integerLow = default;
								long? integerHigh = default;
								// The @ prefix is needed because enum is a C# keyword.
								global::System.Collections.Generic.IReadOnlyList<string> @enum = default;
								global::System.Collections.Generic.IReadOnlyList<string> literals = default;
								global::System.Collections.Generic.IReadOnlyList<string> excluded = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											// The ValueKind formatter is taken from the same
											// resolver that wrote the value.
											kind = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.Generation.ValueKind>().Deserialize(ref reader, options);
											continue;
										case 2:
											// A nil here reads back as null, so an unset length is
											// not turned into 0.
											maxLength = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
											continue;
										case 3:
											integerLow = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
											continue;
										case 4:
											integerHigh = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
											continue;
										case 5:
											// Maps position 5 to the Enum property through the
											// @enum local.
											@enum = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 6:
											literals = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 7:
											// Excluded sits at the last known position, 7.
											excluded = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										default:
											// Positions from 8 upward are skipped.
											reader.Skip();
											break;
									}
								}
								
								// The eight locals are copied into a new KeyUniverseClassState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState
								{
									Name = name,
									Kind = kind,
									MaxLength = maxLength,
									IntegerLow = integerLow,
									IntegerHigh = integerHigh,
									Enum = @enum,
									Literals = literals,
									Excluded = excluded,
								};
								// Undoes the depth step taken at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles KeyUniverseDrawGroupState as two string lists, ChildColumns at 0
						/// and ClassNames at 1.
						/// </summary>
						internal sealed class KeyUniverseDrawGroupStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Two header slots for the two list writes below.
								writer.WriteArrayHeader(2);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ChildColumns, options);
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ClassNames, options);
							}

							/// <summary>
							/// Reads both lists. A one-element payload leaves ClassNames null.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// The stored count drives the loop, so an empty array yields a
								// record with both lists null.
								int size = reader.ReadArrayHeader();
								global::System.Collections.Generic.IReadOnlyList<string> childColumns = default;
								global::System.Collections.Generic.IReadOnlyList<string> classNames = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											childColumns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										case 1:
											classNames = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
											continue;
										default:
											// Extra positions are skipped whole.
											reader.Skip();
											break;
									}
								}
								
								// The two locals are copied into a new KeyUniverseDrawGroupState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState
								{
									ChildColumns = childColumns,
									ClassNames = classNames,
								};
								// Restores the depth at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles KeyUniverseMemberState as three positions: Table, a list of draw
						/// groups and a plain bool RequiresExactCoverage.
						/// </summary>
						internal sealed class KeyUniverseMemberStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Three header slots match the three writes below.
								writer.WriteArrayHeader(3);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
								// Each draw group is written as the two-element array that its
								// formatter above reads.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState>>().Serialize(ref writer, value.DrawGroups, options);
								// The bool is written as a bare true or false token, without the
								// resolver.
								writer.Write(value.RequiresExactCoverage);
							}

							/// <summary>
							/// Reads the table, the draw groups and the coverage flag.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								int size = reader.ReadArrayHeader();
								string table = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState> drawGroups = default;
								// A missing position 2 leaves the flag false.
								bool requiresExactCoverage = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											table = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											// Each draw group read steps the depth once more.
											drawGroups = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState>>().Deserialize(ref reader, options);
											continue;
										case 2:
											// Throws unless the token is a boolean, so a nil here
											// is rejected.
											requiresExactCoverage = reader.ReadBoolean();
											continue;
										default:
											// Positions past index 2 are skipped.
											reader.Skip();
											break;
									}
								}
								
								// The three locals are copied into a new KeyUniverseMemberState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState
								{
									Table = table,
									DrawGroups = drawGroups,
									RequiresExactCoverage = requiresExactCoverage,
								};
								// Balances the DepthStep taken at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						/// <summary>
						/// Handles KeyUniverseState as four positions: Id, the class list, the
						/// member list and a plain bool RequiresDistinctRows.
						/// </summary>
						internal sealed class KeyUniverseStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState>
						{
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Four header slots match the four writes below.
								writer.WriteArrayHeader(4);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Id, options);
								// Each class becomes the eight-element array described above.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState>>().Serialize(ref writer, value.Classes, options);
								// Each member becomes a three-element array whose draw groups nest
								// one level further.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState>>().Serialize(ref writer, value.Members, options);
								// The bool is written directly as a true or false token.
								writer.Write(value.RequiresDistinctRows);
							}

							/// <summary>
							/// Reads Id, the classes, the members and the distinct-rows flag.
							/// Reading nested members and their draw groups steps the depth at each
							/// level.
							/// </summary>
							public global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}
								
								options.Security.DepthStep(ref reader);
								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// A three-element payload leaves RequiresDistinctRows false.
								int size = reader.ReadArrayHeader();
								string id = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState> classes = default;
								global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState> members = default;
								bool requiresDistinctRows = default;
								for (int i = 0; i < size; i++)
								{
									var __key_index__ = i;
									switch (__key_index__)
									{
										case 0:
											id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
											continue;
										case 1:
											// The list elements are read through the class
											// formatter, in order.
											classes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState>>().Deserialize(ref reader, options);
											continue;
										case 2:
											// The members list can recurse two levels further,
											// into members and then draw groups.
											members = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState>>().Deserialize(ref reader, options);
											continue;
										case 3:
											// ReadBoolean rejects any token other than a boolean
											// at this position.
											requiresDistinctRows = reader.ReadBoolean();
											continue;
										default:
											// Positions past index 3 are skipped.
											reader.Skip();
											break;
									}
								}
								
								// The four locals are copied into a new KeyUniverseState.
								var ____result = new global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState
								{
									Id = id,
									Classes = classes,
									Members = members,
									RequiresDistinctRows = requiresDistinctRows,
								};
								// Restores the depth at entry.
								reader.Depth--;
								return ____result;
							}
						}
						
						internal sealed partial class KeyUsageStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUsageState>
						{
							/// <summary>
							/// Writes KeyUsageState as a three-element array: Table at 0, the
							/// Columns list at 1 and Kind at 2.
							/// </summary>
							public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.KeyUsageState value, global::MessagePack.MessagePackSerializerOptions options)
							{
								// A null record is written as one nil token.
								if (value == null)
								{
									writer.WriteNil();
									return;
								}

								global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
								// Three header slots match the three writes below.
								writer.WriteArrayHeader(3);
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
								// The columns list is written through the resolver's list
								// formatter.
								formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Columns, options);
								// Kind is a string at the last position, 2.
								formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Kind, options);
							}
						}
					}
				}
			}
		}
	}
}
