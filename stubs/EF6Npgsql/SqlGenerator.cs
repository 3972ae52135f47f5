// Stand-in: turns the command trees of this project's queries and saves into PostgreSQL, every
// value a parameter; other tree shapes are refused (see NpgsqlServices).
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using Npgsql;

namespace EF6Npgsql
{
    internal sealed class SqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" },
            { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" },
            { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" },
            { DbExpressionKind.GreaterThanOrEquals, ">=" },
            { DbExpressionKind.And, "AND" },
            { DbExpressionKind.Or, "OR" },
        };

        private readonly NpgsqlCommand command;
        private int aliases;

        public SqlGenerator(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return Select(query.Query);
            }
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + Target(insert.Target)
                    + (sets.Count == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", sets.Select(s => Quote(((DbPropertyExpression)s.Property).Property.Name)))
                    + ") VALUES (" + string.Join(", ", sets.Select(s => Scalar(s.Value))) + ")")
                    + Returning(insert.Returning);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                return "UPDATE " + Target(update.Target) + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(s => Quote(((DbPropertyExpression)s.Property).Property.Name) + " = " + Scalar(s.Value)))
                    + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
            }
            // Delete command trees throw NotSupportedException in this stub, whereas the Npgsql
            // EF6 provider generates DELETE statements for them.
            throw new NotSupportedException(tree.GetType().Name);
        }

        private string Target(DbExpressionBinding target)
        {
            return Table((DbScanExpression)target.Expression) + " AS " + Quote(target.VariableName);
        }

        private string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        private static string Table(DbScanExpression scan)
        {
            return Quote(scan.Target.Schema ?? "dbo") + "." + Quote(scan.Target.Table ?? scan.Target.Name);
        }

        /// <summary>A relational expression as a whole SELECT, its columns in the order that EF reads them.</summary>
        private string Select(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    var scan = (DbScanExpression)expression;
                    return "SELECT " + string.Join(", ", scan.Target.ElementType.Members.Select(p => Quote(p.Name))) + " FROM " + Table(scan);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)expression;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)expression;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)expression;
                    return "SELECT * FROM (" + Select(limit.Argument) + ") AS " + Quote("L" + aliases++) + " LIMIT " + Scalar(limit.Limit);
                case DbExpressionKind.NewInstance:
                    // The single-row table that a scalar query such as Any() selects from.
                    return "SELECT 1 AS " + Quote("X");
                default:
                    // Only scan, filter, project, limit and new-instance inputs become SQL in this
                    // stub; sorts, joins, groupings and the other relational kinds throw, while
                    // the Npgsql EF6 provider translates them.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private string From(DbExpressionBinding input)
        {
            return "(" + Select(input.Expression) + ") AS " + Quote(input.VariableName);
        }

        private string Columns(DbExpression projection)
        {
            var row = projection as DbNewInstanceExpression;
            if (row == null)
            {
                return Scalar(projection) + " AS " + Quote("C1");
            }
            var properties = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(properties[i].Name)));
        }

        private string Scalar(DbExpression expression)
        {
            string op;
            if (Operators.TryGetValue(expression.ExpressionKind, out op))
            {
                var binary = (DbBinaryExpression)expression;
                return "(" + Scalar(binary.Left) + " " + op + " " + Scalar(binary.Right) + ")";
            }
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)expression).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)expression).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Select(((DbIsEmptyExpression)expression).Argument) + "))";
                case DbExpressionKind.Element:
                    return "(" + Select(((DbElementExpression)expression).Argument) + ")";
                case DbExpressionKind.Case:
                    var caseExpression = (DbCaseExpression)expression;
                    return "(CASE" + string.Concat(caseExpression.When.Select((when, i) => " WHEN " + Scalar(when) + " THEN " + Scalar(caseExpression.Then[i])))
                        + " ELSE " + Scalar(caseExpression.Else) + " END)";
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)expression;
                    return Quote(((DbVariableReferenceExpression)property.Instance).VariableName) + "." + Quote(property.Property.Name);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + NpgsqlProviderManifest.StoreTypeName(expression.ResultType) + ")";
                case DbExpressionKind.Constant:
                    var name = "c" + command.Parameters.Count;
                    command.Parameters.Add(new NpgsqlParameter(name, NpgsqlProviderManifest.DbTypeOf(expression.ResultType)) { Value = ((DbConstantExpression)expression).Value });
                    return "@" + name;
                default:
                    // Arithmetic, LIKE, function calls, casts and the other scalar kinds throw
                    // NotSupportedException in this stub; the Npgsql EF6 provider translates them.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
