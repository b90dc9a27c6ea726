namespace MessagePack
{
    using global::System;
    using global::MessagePack;

    internal partial class GeneratedMessagePackResolver : IFormatterResolver
    {
        internal partial class Snowflake
        {
            internal partial class SnowConvert
            {
                internal partial class Testbed
                {
                    internal partial class State
                    {
                        internal sealed partial class ProcedureParameterColumnStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>
                        {
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return default;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Column__ = default(string);
                                var __Type__ = default(string);
                                var __Precision__ = default(int?);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Precision__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState
                                {
                                    Column = __Column__,
                                    Type = __Type__,
                                    Precision = __Precision__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class ProcedureParameterForwardStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Procedure, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Parameter, options);
                                writer.Write(value.Resolved);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Procedure__ = default(string);
                                var __Parameter__ = default(string);
                                var __Resolved__ = default(bool);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Procedure__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Parameter__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Resolved__ = reader.ReadBoolean();
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState
                                {
                                    Procedure = __Procedure__,
                                    Parameter = __Parameter__,
                                    Resolved = __Resolved__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class ProcedureParameterStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(22);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Type, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParamKind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Default, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Precision, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Direction, options);
                                writer.Write(value.Readonly);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>>().Serialize(ref writer, value.TableShape, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TypeCategory, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ObservedValues, options);
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.Referenced, options);
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.NotNull, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>>().Serialize(ref writer, value.ForwardedTo, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefaultKind, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.NullSubstitutionState>().Serialize(ref writer, value.NullSubstitution, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState>>().Serialize(ref writer, value.ObservedArguments, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ParameterRangeState>().Serialize(ref writer, value.Range, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>>().Serialize(ref writer, value.RangeDiagnostics, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Scale, options);
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerLow, options);
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerHigh, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.SuppliedValues, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Name__ = default(string);
                                var __Type__ = default(string);
                                var __ParamKind__ = default(string);
                                var __Default__ = default(string);
                                var __Precision__ = default(int?);
                                var __Direction__ = default(string);
                                var __Readonly__ = default(bool);
                                var __TableShape__ = default(System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>);
                                var __TypeCategory__ = default(string);
                                var __ObservedValues__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __Referenced__ = default(bool?);
                                var __NotNull__ = default(bool?);
                                var __ForwardedTo__ = default(System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>);
                                var __DefaultKind__ = default(string);
                                var __NullSubstitution__ = default(global::Snowflake.SnowConvert.Testbed.State.NullSubstitutionState);
                                var __ObservedArguments__ = default(System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState>);
                                var __Range__ = default(global::Snowflake.SnowConvert.Testbed.State.ParameterRangeState);
                                var __RangeDiagnostics__ = default(System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>);
                                var __Scale__ = default(int?);
                                var __IntegerLow__ = default(long?);
                                var __IntegerHigh__ = default(long?);
                                var __SuppliedValues__ = default(System.Collections.Generic.IReadOnlyList<string>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __ParamKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Default__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __Precision__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __Direction__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __Readonly__ = reader.ReadBoolean();
                                            break;
                                        case 7:
                                            __TableShape__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __TypeCategory__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 9:
                                            __ObservedValues__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 10:
                                            __Referenced__ = formatterResolver.GetFormatterWithVerify<bool?>().Deserialize(ref reader, options);
                                            break;
                                        case 11:
                                            __NotNull__ = formatterResolver.GetFormatterWithVerify<bool?>().Deserialize(ref reader, options);
                                            break;
                                        case 12:
                                            __ForwardedTo__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>>().Deserialize(ref reader, options);
                                            break;
                                        case 13:
                                            __DefaultKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 14:
                                            __NullSubstitution__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.NullSubstitutionState>().Deserialize(ref reader, options);
                                            break;
                                        case 15:
                                            __ObservedArguments__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState>>().Deserialize(ref reader, options);
                                            break;
                                        case 16:
                                            __Range__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ParameterRangeState>().Deserialize(ref reader, options);
                                            break;
                                        case 17:
                                            __RangeDiagnostics__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>>().Deserialize(ref reader, options);
                                            break;
                                        case 18:
                                            __Scale__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            break;
                                        case 19:
                                            __IntegerLow__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                            break;
                                        case 20:
                                            __IntegerHigh__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                            break;
                                        case 21:
                                            __SuppliedValues__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState
                                {
                                    Name = __Name__,
                                    Type = __Type__,
                                    ParamKind = __ParamKind__,
                                    Default = __Default__,
                                    Precision = __Precision__,
                                    Direction = __Direction__,
                                    Readonly = __Readonly__,
                                    TableShape = __TableShape__,
                                    TypeCategory = __TypeCategory__,
                                    ObservedValues = __ObservedValues__,
                                    Referenced = __Referenced__,
                                    NotNull = __NotNull__,
                                    ForwardedTo = __ForwardedTo__,
                                    DefaultKind = __DefaultKind__,
                                    NullSubstitution = __NullSubstitution__,
                                    ObservedArguments = __ObservedArguments__,
                                    Range = __Range__,
                                    RangeDiagnostics = __RangeDiagnostics__,
                                    Scale = __Scale__,
                                    IntegerLow = __IntegerLow__,
                                    IntegerHigh = __IntegerHigh__,
                                    SuppliedValues = __SuppliedValues__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class ProcedurePredicateStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(9);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Operator, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Values, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ValueKind, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Value, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.DependsOn, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.LiteralValues, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.LatestOf, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Table__ = default(string);
                                var __Column__ = default(string);
                                var __Operator__ = default(string);
                                var __Values__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __ValueKind__ = default(string);
                                var __Value__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);
                                var __DependsOn__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __LiteralValues__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __LatestOf__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Operator__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Values__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __ValueKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __Value__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __DependsOn__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __LiteralValues__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __LatestOf__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState
                                {
                                    Table = __Table__,
                                    Column = __Column__,
                                    Operator = __Operator__,
                                    Values = __Values__,
                                    ValueKind = __ValueKind__,
                                    Value = __Value__,
                                    DependsOn = __DependsOn__,
                                    LiteralValues = __LiteralValues__,
                                    LatestOf = __LatestOf__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class ProcedureSemiAntiJoinStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(8);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Kind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Columns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ChildTable, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ChildColumns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentTable, options);
                                formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ParentColumns, options);
                                writer.Write(value.NullAware);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Kind__ = default(string);
                                var __Table__ = default(string);
                                var __Columns__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __ChildTable__ = default(string);
                                var __ChildColumns__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __ParentTable__ = default(string);
                                var __ParentColumns__ = default(System.Collections.Generic.IReadOnlyList<string>);
                                var __NullAware__ = default(bool);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Kind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Columns__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __ChildTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __ChildColumns__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __ParentTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __ParentColumns__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __NullAware__ = reader.ReadBoolean();
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState
                                {
                                    Kind = __Kind__,
                                    Table = __Table__,
                                    Columns = __Columns__,
                                    ChildTable = __ChildTable__,
                                    ChildColumns = __ChildColumns__,
                                    ParentTable = __ParentTable__,
                                    ParentColumns = __ParentColumns__,
                                    NullAware = __NullAware__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class RangeStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.RangeState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.RangeState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Low, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.High, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.RangeState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Low__ = default(string);
                                var __High__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Low__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __High__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.RangeState
                                {
                                    Low = __Low__,
                                    High = __High__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class RequiredLiteralStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Literal, options);
                                writer.Write(value.MinPosition);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Literal__ = default(string);
                                var __MinPosition__ = default(int);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Literal__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __MinPosition__ = reader.ReadInt32();
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState
                                {
                                    Literal = __Literal__,
                                    MinPosition = __MinPosition__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed class RowByteBudgetStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.RowByteBudgetState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.RowByteBudgetState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                writer.WriteArrayHeader(1);
                                writer.Write(value.MaxRowBytes);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.RowByteBudgetState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var length = reader.ReadArrayHeader();
                                var __MaxRowBytes__ = default(int);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __MaxRowBytes__ = reader.ReadInt32();
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var __result__ = new global::Snowflake.SnowConvert.Testbed.State.RowByteBudgetState
                                {
                                    MaxRowBytes = __MaxRowBytes__,
                                };
                                reader.Depth--;
                                return __result__;
                            }

                        }

                        internal sealed partial class RowScopedJoinStateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(5);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.User, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentTable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentColumn, options);
                                writer.Write(value.Rows);
                            }
                        }
                    }
                }
            }
        }
    }
}
