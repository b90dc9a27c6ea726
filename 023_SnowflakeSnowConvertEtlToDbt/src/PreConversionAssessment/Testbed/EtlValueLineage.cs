using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Flow-scope provenance over mining values.
///
/// Every question about a data-flow value - "where does this column come from",
/// "what expression computes it", "which upstream columns does it read" - lands
/// here. The walk never resolves expression text itself: it asks the owning
/// authority (<c>IEtlMiningFlowServices</c>) and reads only the resulting
/// shapes. Every expression the lineage holds is a ValueNode tree.
/// </summary>
public sealed class EtlValueLineage
{
    // MaxDepth bounds traces and wrapper unwrapping; the inline limits keep
    // inlined expression trees reviewable.
    private const int MaxDepth = 256;
    private const int MaxInlineDepth = 12;
    private const int MaxTreeDepth = 29;
    private const int MaxInlineNodes = 2000;

    // The port roles a reference definition owns: its reference columns and
    // its returned value.
    private const EtlMiningPortRoles ReferencePortRoles =
        EtlMiningPortRoles.Reference | EtlMiningPortRoles.Return;

    /// <summary>
    /// State shared by the lineage of a flow and of its sub-flows.
    /// </summary>
    private readonly Shared shared;

    /// <summary>Where the walk currently stands.</summary>
    private readonly Frame start;

    private EtlValueLineage(Shared shared, Frame start)
    {
        this.shared = shared;
        this.start = start;
    }

    /// <summary>
    /// A lineage question scoped to one flow model.
    /// </summary>
    /// <param name="services">Resolution authority for the root flow's components.</param>
    /// <param name="sqlOrigins">The host's embedded-SQL answers for reference ports and SQL source ports.</param>
    /// <param name="parse">Expression parser for the flow's expressions.</param>
    /// <param name="restateTable">Name of a source table; defaults to the table's mining name.</param>
    public EtlValueLineage(IEtlMiningFlowServices services, EtlEmbeddedSqlOrigins sqlOrigins, Func<string, IValueExpressionShape?> parse, Func<IEtlMiningTable, string?>? restateTable = null)
    {
        shared = new Shared(services, sqlOrigins, parse, restateTable ?? (static table => table.GetMiningTableName(EtlMiningTablePurpose.Source)));
        start = new Frame(services.Flow, parent: null, componentInParent: null);
    }

    public IEtlMiningFlow Flow => start.Flow;

    /// <summary>Lineage of a sub-flow bound to a component of the current flow.</summary>
    public EtlValueLineage? EnterSubFlow(string componentName)
    {
        var subFlow = shared.EnterSubFlow(start, componentName);
        return subFlow is null ? null : new EtlValueLineage(shared, subFlow);
    }

    public IEtlMiningDefinition? ResolveDefinition(string componentName) =>
        shared.ResolveDefinition(start, componentName);

    /// <summary>True when the component reads the given port in the current flow.</summary>
    public bool IsRead(string componentName, string port) => start.Graph.IsRead(componentName, port);

    /// <summary>How a value exposed by a component port is provided.</summary>
    public EtlValueOrigin Trace(string componentName, string port) =>
        Rename(shared.TraceInto(start, componentName, port, depth: 0), port);

    /// <summary>Origins of the values bound to a component's several inputs.</summary>
    /// <param name="componentName">Name of the component exposing the inputs.</param>
    /// <param name="inputPorts">Input port of each column, in column order.</param>
    public IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(string componentName, IReadOnlyList<string> inputPorts)
    {
        if (start.Graph.IsConnected(componentName))
        {
            // Any link onto the component puts it in the graph: connected
            // inputs trace like any other port.
            return [inputPorts.Select(port => Trace(componentName, port)).ToList()];
        }

        // Not in the graph: only a call site binds the columns. Every usable
        // site contributes one binding.
        var subject = ResolveDefinition(componentName);
        var bindings = subject is null ? [] : shared.CallSites(start, componentName, subject, inputPorts);
        // When no call site binds the inputs, the result is one binding of unresolved origins, one
        // per port. Callers therefore always get at least one row.
        if (bindings.Count == 0)
        {
            return [inputPorts.Select(port => new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port)).ToList()];
        }

        // Computed and unresolved origins are relabelled to the port name at the same index in
        // inputPorts.
        return bindings.Select(binding => (IReadOnlyList<EtlValueOrigin>)binding.Select((origin, i) => Rename(origin, inputPorts[i])).ToList()).ToList();
    }

    /// <summary>The resolved definition's value at a named port.</summary>
    public EtlValueOrigin ReferenceColumn(string componentName, string port)
    {
        var definition = ResolveDefinition(componentName);
        var referencePort = definition is null ? null : FindPort(definition, port);
        return referencePort is null
            ? new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port)
            : shared.ReferenceColumn(definition!, referencePort);
    }

    /// <summary>
    /// Relabels a computed or unresolved result to the requested port.
    /// </summary>
    private static EtlValueOrigin Rename(EtlValueOrigin origin, string port) => origin.Kind switch
    {
        EtlValueOriginKind.Computed or EtlValueOriginKind.Unresolved => origin with { Column = port },
        _ => origin,
    };

    /// <summary>Locates a named port on a definition by its parsed native facts.</summary>
    private static IEtlMiningFlowPort? FindPort(IEtlMiningDefinition definition, string port) =>
        definition is IEtlMiningPortOwner owner
            ? owner.GetMiningPorts().FirstOrDefault(candidate => string.Equals(candidate.GetMiningPortName(), port, StringComparison.OrdinalIgnoreCase))
            : null;

    private static bool IsReferencePort(IEtlMiningFlowPort port) =>
        (port.GetMiningPortRoles() & ReferencePortRoles) != 0;

    private static EtlValueOrigin Typed(EtlValueOrigin origin, IEtlMiningPort port) => origin with
    {
        DataType = port.GetMiningDataType(),
        Precision = ParseInt(port.GetMiningPrecision()),
        Scale = ParseInt(port.GetMiningScale()),
    };

    /// <summary>
    /// Missing or non-numeric precision and scale become null rather than 0.
    /// </summary>
    private static int? ParseInt(string? value) => int.TryParse(value, out var parsed) ? parsed : null;

    /// <summary>The innermost expression behind any cast/parenthesis wrappers.</summary>
    private static IEtlMiningValueShape Unwrap(IEtlMiningValueShape expression)
    {
        var current = expression;
        // The unwrap stops after MaxDepth wrappers and returns whatever it reached, even if that
        // is still a wrapper.
        for (var depth = 0; depth < MaxDepth; depth++)
        {
            var inner = current.GetMiningValueWrapped();
            if (inner is null)
            {
                return current;
            }

            current = inner;
        }

        return current;
    }

    private sealed class Shared
    {
        /// <summary>
        /// Parsed expressions by their text; null memoizes text that does not
        /// parse to a value shape.
        /// </summary>
        private readonly Dictionary<string, IEtlMiningValueShape?> parsedExpressions = new Dictionary<string, IEtlMiningValueShape?>(StringComparer.Ordinal);

        private IEtlMiningFlowServices services;

        private EtlEmbeddedSqlOrigins sqlOrigins;

        private Func<string, IValueExpressionShape?> parse;

        private Func<IEtlMiningTable, string?> restateTable;

        private readonly IValueExpressionVisitor visitor = new EtlValueNodeVisitor();

        private readonly ValueNodeColumnRewriter rewriter = new();

        /// <summary>
        /// Tokens recognized as constants by the value level itself - literal
        /// words, not columns.
        /// </summary>
        private readonly HashSet<string> constantWords;

        public Shared(IEtlMiningFlowServices services, EtlEmbeddedSqlOrigins sqlOrigins, Func<string, IValueExpressionShape?> parse, Func<IEtlMiningTable, string?> restateTable)
        {
            this.services = services;
            this.sqlOrigins = sqlOrigins;
            this.parse = parse;
            this.restateTable = restateTable;
            constantWords = new HashSet<string>(services.ValueConstantWords, StringComparer.OrdinalIgnoreCase);
        }

        public Frame? EnterSubFlow(Frame parent, string componentName)
        {
            // A null sub-frame is cached as well, so a component that is not a sub-flow is
            // resolved only once.
            if (!parent.SubFlows.TryGetValue(componentName, out var subFrame))
            {
                subFrame = CreateSubFlowFrame(parent, componentName);
                parent.SubFlows[componentName] = subFrame;
            }

            return subFrame;
        }

        public IEtlMiningDefinition? ResolveDefinition(Frame frame, string componentName)
        {
            // Definition lookups are memoized per frame, including null for components that do not
            // resolve.
            if (!frame.Definitions.TryGetValue(componentName, out var definition))
            {
                definition = null;
                var component = frame.Component(componentName);
                if (component is not null)
                {
                    definition = services.ResolveDefinition(frame.Flow, component);
                }

                frame.Definitions[componentName] = definition;
            }

            return definition;
        }

        /// <summary>What a resolved reference port holds, answered by the embedded-SQL origins.</summary>
        public EtlValueOrigin ReferenceColumn(IEtlMiningDefinition definition, IEtlMiningFlowPort port) =>
            sqlOrigins.ReferencePort(definition as IEtlMiningReference, port);

        /// <summary>Traces the post-expression value of a component port.</summary>
        /// <remarks>
        /// Every answer is cached; while a port is being traced it is marked
        /// unresolved, which breaks cycles.
        /// </remarks>
        public EtlValueOrigin TraceInto(Frame frame, string component, string port, int depth)
        {
            // Past MaxDepth the answer is unresolved, but nothing is cached. A later shallower
            // query can still resolve the same port.
            if (depth > MaxDepth)
            {
                return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
            }

            var cacheKey = EtlMiningKeys.Port(component, port);
            if (frame.Traces.TryGetValue(cacheKey, out var cached))
            {
                return cached;
            }

            // Seed the cache with an unresolved marker before recursing, so a cycle that returns
            // to this port stops here instead of recursing until MaxDepth. The first path to reach
            // a port also fixes its cached answer for the rest of the frame.
            frame.Traces[cacheKey] = new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
            var traced = TraceIntoUncached(frame, component, port, depth);
            // Overwrite the in-flight marker with the real answer. Any ports traced during the
            // cycle keep the unresolved value they read.
            frame.Traces[cacheKey] = traced;
            return traced;
        }

        /// <summary>
        /// Bindings the flow's call sites apply to the definition's own input
        /// columns. A call site names the definition or the component; each
        /// such site contributes one binding. Positions map to the subject's
        /// declared inputs, which exclude its reference ports. An input the
        /// subject does not declare, or that the call does not pass, stays
        /// unresolved at its position.
        /// </summary>
        public List<List<EtlValueOrigin>> CallSites(Frame frame, string componentName, IEtlMiningDefinition definition, IReadOnlyList<string> inputPorts)
        {
            var declaredInputs = PortsOf(definition)
                .Where(port => !IsReferencePort(port) && port.GetMiningPortRoles().HasFlag(EtlMiningPortRoles.Input))
                .Select(port => port.GetMiningPortName() ?? string.Empty)
                .ToList();
            // FindIndex yields -1 for an input the definition does not declare. The binding loop
            // then treats it as unresolved instead of indexing the arguments.
            var inputPositions = inputPorts.Select(port => declaredInputs.FindIndex(input => string.Equals(input, port, StringComparison.OrdinalIgnoreCase))).ToList();
            var definitionName = definition.GetMiningDefinitionName();
            var bindings = new List<List<EtlValueOrigin>>();
            foreach (var callerComponent in frame.Flow.GetMiningComponents().OfType<IEtlMiningFlowComponent>())
            {
                var callerName = callerComponent.GetMiningInstanceName();
                var callerDefinition = ResolveDefinition(frame, callerName);
                if (callerDefinition is null)
                {
                    continue;
                }

                foreach (var port in PortsOf(callerDefinition))
                {
                    // Only ports flagged as possibly calling a reference are parsed for call
                    // sites.
                    if (!port.GetMiningMayCallReference())
                    {
                        continue;
                    }

                    var parsed = Parse(port.GetMiningExpression());
                    if (parsed is null)
                    {
                        continue;
                    }

                    foreach (var call in parsed.GetMiningCallSites())
                    {
                        var name = call.GetMiningValueName();
                        // A call site matches when it names either the component instance or the
                        // definition. Each matching call adds a separate binding, so one caller
                        // can contribute several.
                        if (!string.Equals(name, componentName, StringComparison.OrdinalIgnoreCase) && !string.Equals(name, definitionName, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        var callArguments = call.GetMiningValueArguments();
                        var binding = new List<EtlValueOrigin>();
                        for (var i = 0; i < inputPositions.Count; i++)
                        {
                            var position = inputPositions[i];
                            // Argument positions follow the declared-input order, which leaves out
                            // reference ports. A call passing fewer arguments than the position
                            // leaves that input unresolved.
                            var origin = position >= 0 && position < callArguments.Count
                                ? Classify(frame, callerName, callArguments[position], selfPort: null, depth: 0)
                                : new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: inputPorts[i]);
                            binding.Add(origin);
                        }

                        bindings.Add(binding);
                    }
                }
            }

            return bindings;
        }

        private static IReadOnlyList<IEtlMiningFlowPort> PortsOf(IEtlMiningDefinition definition) =>
            definition is IEtlMiningPortOwner owner ? owner.GetMiningPorts() : [];

        private Frame? CreateSubFlowFrame(Frame parent, string componentName)
        {
            var component = parent.Component(componentName);
            // Only components with the ContainerSubFlow role are resolved as sub-flows. Any other
            // component gets no frame.
            var subFlow = component is not null && component.GetMiningComponentRole() == EtlMiningComponentRole.SubFlow
                ? services.ResolveSubFlow(parent.Flow, component)
                : null;
            return subFlow is null ? null : new Frame(subFlow, parent, componentName);
        }

        private EtlValueOrigin TraceIntoUncached(Frame frame, string component, string port, int depth)
        {
            if (!frame.Graph.TryGetLink(EtlMiningKeys.Port(component, port), out var link))
            {
                // A port with no incoming link is answered by the component's own definition: an
                // alias, an expression, or unresolved.
                return TraceUnconnected(frame, component, port, depth + 1);
            }

            // A missing upstream name becomes the empty string, so the upstream lookups then miss
            // and the trace ends unresolved.
            return TraceFrom(frame, link.UpstreamName ?? string.Empty, link.UpstreamRole, link.PortName, depth + 1);
        }

        private EtlValueOrigin TraceFrom(Frame frame, string fromComponent, EtlMiningComponentRole fromRole, string fromPort, int depth)
        {
            switch (fromRole)
            {
                // Structural contract roles a dialect plugin classifies: each provides
                // its own value semantics, with the generic trace as the shared fallback.
                case EtlMiningComponentRole.Source:
                    return SourceColumn(frame, fromComponent, fromPort);

                case EtlMiningComponentRole.SubFlow:
                    return TraceOutOfSubFlow(frame, fromComponent, fromPort, depth);

                case EtlMiningComponentRole.SubFlowInput:
                    var parent = frame.Parent;
                    var componentInParent = frame.ComponentInParent;
                    if (parent is not null && componentInParent is not null)
                    {
                        // The host's upstream is the consumer's matching input in the parent flow.
                        // At the root there is no parent, so this case falls through to the
                        // generic trace.
                        return TraceBackToConsumer(frame, parent, componentInParent, fromComponent, fromPort, depth);
                    }

                    break;

                case EtlMiningComponentRole.SqlSource:
                    // A source block's select-list alias is the expression
                    // computing it.
                    var sqlPort = SqlSourcePort(frame, fromComponent, fromPort);
                    if (sqlPort is not null)
                    {
                        return sqlPort;
                    }

                    break;

                case EtlMiningComponentRole.Reference:
                    // A reference's own reference ports are resolved table columns.
                    var definition = ResolveDefinition(frame, fromComponent);
                    var referencePort = definition is null ? null : EtlValueLineage.FindPort(definition, fromPort);
                    if (definition is not null && referencePort is not null && EtlValueLineage.IsReferencePort(referencePort))
                    {
                        return ReferenceColumn(definition, referencePort);
                    }

                    break;
            }

            // Remaining components degrade like any port: tracing continues through
            // their input-to-output mapping, or ends unresolved where none exists.
            return TraceInto(frame, fromComponent, fromPort, depth);
        }

        /// <summary>
        /// A query fragment's port, answered by the embedded-SQL origins from
        /// the port and the fragment's ports the flow reads.
        /// </summary>
        private EtlValueOrigin? SqlSourcePort(Frame frame, string componentName, string port)
        {
            var definition = ResolveDefinition(frame, componentName);
            var subject = definition is null ? null : EtlValueLineage.FindPort(definition, port);
            if (definition is null || subject is null)
            {
                return null;
            }

            // The source's ports the flow reads.
            var readColumns = PortsOf(definition).Select(candidate => candidate.GetMiningPortName() ?? string.Empty).Where(candidate => frame.Graph.IsRead(componentName, candidate)).ToList();
            return sqlOrigins.SqlSourcePort(definition, subject, readColumns);
        }

        /// <summary>
        /// The source component's own value for a column: a table source names
        /// its table and the column's metadata; any other source yields the
        /// component itself as the table.
        /// </summary>
        private EtlValueOrigin SourceColumn(Frame frame, string componentName, string port)
        {
            IEtlMiningSchemaSource? source = null;
            var component = frame.Component(componentName);
            if (component is not null)
            {
                source = services.ResolveSource(frame.Flow, component);
            }

            // A source that is not a table yields the component name as its table and carries no
            // column metadata.
            if (source is not IEtlMiningTable merged)
            {
                return new EtlValueOrigin(EtlValueOriginKind.SourceColumn, componentName, port);
            }

            // If the column is not found, the data type, precision and scale stay null.
            var outputPort = source.GetMiningSchemaColumns().FirstOrDefault(candidate => string.Equals(candidate.GetMiningPortName(), port, StringComparison.OrdinalIgnoreCase));
            var table = restateTable(merged);
            return new EtlValueOrigin(EtlValueOriginKind.SourceColumn, table, port)
            {
                DataType = outputPort?.GetMiningDataType(),
                Precision = ParseInt(outputPort?.GetMiningPrecision()),
                Scale = ParseInt(outputPort?.GetMiningScale()),
            };
        }

        private EtlValueOrigin TraceOutOfSubFlow(Frame frame, string componentName, string port, int depth)
        {
            var childFrame = EnterSubFlow(frame, componentName);
            if (childFrame?.Flow is not IEtlMiningSubFlow childModel)
            {
                return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
            }

            foreach (var endpoint in childModel.GetMiningOutputEndpoints(port))
            {
                // Only the first output endpoint with an incoming link inside the sub-flow is
                // traced. Endpoints without a link are skipped.
                if (childFrame.Graph.TryGetLink(EtlMiningKeys.Port(endpoint.Component, endpoint.Port), out _))
                {
                    return TraceInto(childFrame, endpoint.Component, endpoint.Port, depth);
                }
            }

            return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
        }

        /// <summary>An upstream of the current sub-flow is really the consumer's input, reached through the execute bindings.</summary>
        private EtlValueOrigin TraceBackToConsumer(Frame frame, Frame parent, string componentInParent, string inputComponent, string inputPort, int depth)
        {
            var targetPort = inputPort;
            if (frame.Flow is IEtlMiningSubFlow subFlowModel)
            {
                // Inside a sub-flow the internal port is mapped to the host's external port name
                // before tracing continues in the parent.
                targetPort = subFlowModel.GetMiningExternalPort(inputComponent, inputPort);
            }

            return TraceInto(parent, componentInParent, targetPort, depth);
        }

        private EtlValueOrigin TraceUnconnected(Frame frame, string component, string port, int depth)
        {
            var definition = ResolveDefinition(frame, component);
            var outputPort = definition is null ? null : EtlValueLineage.FindPort(definition, port);
            if (definition is null || outputPort is null)
            {
                return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
            }

            // A port aliasing another port of the component traces that port.
            var alias = outputPort.GetMiningAliasOf();
            // An alias that names the port itself is ignored, so it is not followed as a trace to
            // itself.
            if (!string.IsNullOrEmpty(alias) && !string.Equals(alias, port, StringComparison.OrdinalIgnoreCase))
            {
                return TraceInto(frame, component, alias!, depth);
            }

            var expression = outputPort.GetMiningExpression();
            var parsed = Parse(expression);
            if (parsed is null)
            {
                // Whitespace or missing text is unresolved. Non-empty text that fails to parse is
                // kept as an opaque computed origin with its trimmed text.
                if (string.IsNullOrWhiteSpace(expression))
                {
                    return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: port);
                }

                return new EtlValueOrigin(EtlValueOriginKind.Computed, Table: null, Column: port)
                {
                    Expression = expression!.Trim(),
                };
            }

            var origin = Classify(frame, component, parsed, port, depth);

            // Columns carry their own metadata; other values take the port's declared type.
            return origin.IsColumn ? origin : EtlValueLineage.Typed(origin, outputPort);
        }

        /// <summary>What the value expression proves about its own destination port.</summary>
        private EtlValueOrigin Classify(Frame frame, string component, IEtlMiningValueShape expression, string? selfPort, int depth)
        {
            var label = selfPort ?? string.Empty;
            var node = EtlValueLineage.Unwrap(expression);
            switch (node.GetMiningValueKind())
            {
                case EtlMiningValueKind.Column:
                    var column = node.GetMiningValueName();
                    // A column reading its own destination port would trace back into itself, so
                    // it is reported unresolved under the port's label.
                    if (string.IsNullOrEmpty(column) || string.Equals(column, selfPort, StringComparison.OrdinalIgnoreCase))
                    {
                        return new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: label);
                    }

                    return TraceInto(frame, component, column!, depth + 1);

                case EtlMiningValueKind.Literal:
                    {
                        return new EtlValueOrigin(EtlValueOriginKind.Literal, Table: null, Column: node.GetMiningValueName() ?? string.Empty)
                        {
                            ValueExpression = Accept(node),
                        };
                    }

                case EtlMiningValueKind.Parameter:
                    {
                        // A parameter with no name falls back to its rendered text.
                        var reference = node.GetMiningValueName() ?? node.RenderMiningValue();
                        return new EtlValueOrigin(EtlValueOriginKind.Parameter, Table: null, Column: reference)
                        {
                            ValueExpression = Accept(node),
                        };
                    }

                case EtlMiningValueKind.CallSite:
                    return CallSiteResult(frame, node, label);

                default:
                    return Computed(frame, component, node, selfPort, depth);
            }
        }

        /// <summary>A bare call site at a port: the called definition's value port when it resolves, opaque otherwise.</summary>
        private EtlValueOrigin CallSiteResult(Frame frame, IEtlMiningValueShape call, string label)
        {
            var callee = call.GetMiningValueName();
            var definition = string.IsNullOrEmpty(callee) ? null : ResolveDefinition(frame, callee);
            var value = definition is null
                ? null
                : PortsOf(definition).FirstOrDefault(port => port.GetMiningPortRoles().HasFlag(EtlMiningPortRoles.Return));
            // An unresolved callee, or one without a value port, stays an opaque computed origin
            // at inline depth 1. This lets it still be inlined by StructuredValue.
            return definition is null || value is null
                ? new EtlValueOrigin(EtlValueOriginKind.Computed, Table: null, Column: label)
                {
                    Expression = call.RenderMiningValue(),
                    ValueExpression = Accept(call),
                    InlineDepth = 1,
                }
                : ReferenceColumn(definition, value);
        }

        /// <summary>
        /// A value expression's lineage: operand traces, the structured value,
        /// and the argument origins of a function call.
        /// </summary>
        private EtlValueOrigin Computed(Frame frame, string component, IEtlMiningValueShape expression, string? selfPort, int depth)
        {
            // Operands are the expression's read ports; a read of the port
            // itself stays unresolved.
            var operands = expression.GetMiningReadPorts()
                .Select(operand => string.Equals(operand, selfPort, StringComparison.OrdinalIgnoreCase)
                    ? new EtlValueOrigin(EtlValueOriginKind.Unresolved, Table: null, Column: operand)
                    : Rename(TraceInto(frame, component, operand, depth + 1), operand))
                .ToList();

            string? calleeName = null;
            List<EtlValueOrigin>? arguments = null;
            if (expression.GetMiningValueKind() == EtlMiningValueKind.Call)
            {
                var callArguments = expression.GetMiningValueArguments();
                // Arguments are recorded only for function calls that have at least one argument.
                // Otherwise FunctionName and Arguments stay null.
                if (callArguments is not null && callArguments.Count > 0)
                {
                    calleeName = expression.GetMiningValueName();
                    arguments = new List<EtlValueOrigin>();
                    foreach (var argument in callArguments)
                    {
                        arguments.Add(Classify(frame, component, argument, selfPort, depth + 1));
                    }
                }
            }

            var inlined = StructuredValue(frame, component, expression, selfPort, depth);
            return new EtlValueOrigin(EtlValueOriginKind.Computed, Table: null, Column: selfPort ?? string.Empty)
            {
                Expression = expression.RenderMiningValue(),
                FunctionName = calleeName,
                Arguments = arguments,
                Operands = operands,
                ValueExpression = inlined.Value,
                InlineDepth = inlined.Depth,
            };
        }

        /// <summary>
        /// The expression's structured value, or null when it has none.
        /// </summary>
        private ValueNode? Accept(IEtlMiningValueShape expression)
        {
            // Expressions outside the value vocabulary, or that the visitor
            // rejects, have no structured value.
            if (expression is not IValueExpressionShape valueTree)
            {
                return null;
            }

            // Any exception thrown by the visitor is caught and treated as having no structured
            // value, so one bad expression does not abort the whole trace.
            try
            {
                return valueTree.Accept(visitor);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The expression's value tree with its operand tokens replaced by
        /// their upstream expression trees. Raw operand text is never spliced.
        /// An operand is inlined only while the tree stays within the inline
        /// limits; otherwise it stays a column.
        /// </summary>
        private (ValueNode? Value, int Depth) StructuredValue(Frame frame, string component, IEtlMiningValueShape expression, string? selfPort, int depth)
        {
            var structuredValue = Accept(expression);
            if (structuredValue is null)
            {
                // Without a value tree, the depth reported is 1.
                return (null, Depth: 1);
            }

            var inlined = 0;
            var rewritten = rewriter.Rewrite(
                structuredValue,
                column: (leaf, leafDepth) =>
                {
                    // An empty column, or a column naming the port being computed, is left as is,
                    // so a self-reference does not inline into itself.
                    if (string.IsNullOrEmpty(leaf.Column) || string.Equals(leaf.Column, selfPort, StringComparison.OrdinalIgnoreCase))
                    {
                        return leaf;
                    }

                    // Value-level constants are literal tokens, not columns.
                    if (constantWords.Contains(leaf.Column))
                    {
                        var word = leaf.Column.ToUpperInvariant();
                        return ValueNode.LiteralValue(word, word);
                    }

                    var traced = TraceInto(frame, component, leaf.Column, depth + 1);
                    // A column that traces to a table is referenced by its qualified name, not
                    // inlined. This keeps source columns as leaves.
                    if (traced.IsColumn && traced.Table is not null)
                    {
                        // A traced table column is referenced by its qualified name.
                        return ValueNode.ColumnRef(traced.QualifiedName, leaf.Text);
                    }

                    var traceExpression = traced.ValueExpression;
                    // An upstream tree is inlined only when all four limits hold: its own inline
                    // depth is below 12, the combined depth is at most 29 (leafDepth 20 plus a
                    // tree of depth 10 gives 30 and is rejected), and it has at most 2000 nodes.
                    // Otherwise the leaf stays a plain column reference.
                    if (traceExpression is null
                        || traced.InlineDepth >= EtlValueLineage.MaxInlineDepth
                        || leafDepth + rewriter.Depth(traceExpression) > EtlValueLineage.MaxTreeDepth
                        || rewriter.Count(traceExpression) > EtlValueLineage.MaxInlineNodes)
                    {
                        return leaf;
                    }

                    inlined = Math.Max(inlined, traced.InlineDepth);
                    return traceExpression;
                });
            // The reported depth is one more than the deepest inlined operand. A leaf-only tree
            // reports 1, and inlining a tree of depth 3 reports 4. This is what feeds the
            // MaxInlineDepth check one level up.
            return (rewritten, inlined + 1);
        }

        private IEtlMiningValueShape? Parse(string? expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return null;
            }

            // Results are memoized by exact text, including null for text that does not parse.
            // Texts that differ only in case or spacing are parsed again.
            if (!parsedExpressions.TryGetValue(expression!, out var parsed))
            {
                parsed = parse(expression!) as IEtlMiningValueShape;
                parsedExpressions[expression!] = parsed;
            }

            return parsed;
        }
    }

    /// <summary>
    /// Lineage positioned at a flow (the root flow, or a sub-flow bound to a
    /// host component).
    /// </summary>
    private sealed class Frame
    {
        /// <summary>Case-insensitive component name to model component.</summary>
        private Dictionary<string, IEtlMiningFlowComponent>? componentsByName;

        public Frame(IEtlMiningFlow flow, Frame? parent, string? componentInParent)
        {
            Flow = flow;
            Graph = new EtlDataFlowGraph(flow);
            Parent = parent;
            ComponentInParent = componentInParent;
            Definitions = new Dictionary<string, IEtlMiningDefinition?>(StringComparer.OrdinalIgnoreCase);
            Traces = new Dictionary<string, EtlValueOrigin>(StringComparer.OrdinalIgnoreCase);
            SubFlows = new Dictionary<string, Frame?>(StringComparer.OrdinalIgnoreCase);
        }

        public IEtlMiningFlow Flow { get; }

        public EtlDataFlowGraph Graph { get; }

        public Frame? Parent { get; }

        /// <remarks>The outer model component hosting this sub-flow.</remarks>
        public string? ComponentInParent { get; }

        /// <remarks>
        /// Null memoizes unresolvable components.
        /// </remarks>
        public Dictionary<string, IEtlMiningDefinition?> Definitions { get; }

        /// <remarks>
        /// Includes in-flight entries (unresolved marker) that break cycles
        /// and pin the first visiting path's answers.
        /// </remarks>
        public Dictionary<string, EtlValueOrigin> Traces { get; }

        /// <remarks>Null memoizes bindings that are not sub-flows.</remarks>
        public Dictionary<string, Frame?> SubFlows { get; }

        public IEtlMiningFlowComponent? Component(string name)
        {
            // The index is built lazily on the first lookup.
            componentsByName ??= CreateComponentIndex();
            return componentsByName.GetValueOrDefault(name);
        }

        private Dictionary<string, IEtlMiningFlowComponent> CreateComponentIndex()
        {
            var index = new Dictionary<string, IEtlMiningFlowComponent>(StringComparer.OrdinalIgnoreCase);
            foreach (var component in Flow.GetMiningComponents().OfType<IEtlMiningFlowComponent>())
            {
                // TryAdd keeps the first component for names that are equal ignoring case. Later
                // duplicates cannot be reached by name.
                index.TryAdd(component.GetMiningInstanceName(), component);
            }

            return index;
        }
    }
}
