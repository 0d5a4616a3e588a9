// The T-SQL side of the SQL Server stand-in: tokens, the statements of a batch, and the
// rewriting of the T-SQL forms that PostgreSQL lacks (see tsql.sql for those it is given as objects).
using System.Text;

namespace SqlServerStandIn;

enum TokenKind { Word, Identifier, String, Number, Variable, Symbol }

sealed class Token
{
    public TokenKind Kind;
    public string Text;

    public Token(TokenKind kind, string text) { Kind = kind; Text = text; }

    public bool Is(string word) => Kind == TokenKind.Word && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
    public bool IsSymbol(string symbol) => Kind == TokenKind.Symbol && Text == symbol;
    public override string ToString() => Text;
}

static class Lexer
{
    public static List<Token> Read(string sql)
    {
        var tokens = new List<Token>();
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                continue;
            }
            if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                continue;
            }
            // The N prefix is dropped, so N'..' and '..' give the same string token; SQL Server
            // types the first as nvarchar and the second as varchar.
            if ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'')
            {
                i++;
                continue;
            }
            if (c == '\'')
            {
                var text = new StringBuilder();
                i++;
                while (i < sql.Length)
                {
                    if (sql[i] == '\'')
                    {
                        if (i + 1 < sql.Length && sql[i + 1] == '\'') { text.Append('\''); i += 2; continue; }
                        i++;
                        break;
                    }
                    text.Append(sql[i++]);
                }
                tokens.Add(new Token(TokenKind.String, text.ToString()));
                continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var text = new StringBuilder();
                i++;
                while (i < sql.Length)
                {
                    if (sql[i] == close)
                    {
                        if (i + 1 < sql.Length && sql[i + 1] == close) { text.Append(close); i += 2; continue; }
                        i++;
                        break;
                    }
                    text.Append(sql[i++]);
                }
                tokens.Add(new Token(TokenKind.Identifier, text.ToString()));
                continue;
            }
            if (c == '@')
            {
                int start = i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@')) i++;
                tokens.Add(new Token(TokenKind.Variable, sql.Substring(start, i - start)));
                continue;
            }
            // A literal with an exponent, such as 1E5, splits here into a number and a word, while
            // SQL Server reads it as one float.
            if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
            {
                int start = i;
                while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                tokens.Add(new Token(TokenKind.Number, sql.Substring(start, i - start)));
                continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                int start = i;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                tokens.Add(new Token(TokenKind.Word, sql.Substring(start, i - start)));
                continue;
            }
            if (i + 1 < sql.Length)
            {
                string two = sql.Substring(i, 2);
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||")
                {
                    tokens.Add(new Token(TokenKind.Symbol, two));
                    i += 2;
                    continue;
                }
            }
            tokens.Add(new Token(TokenKind.Symbol, c.ToString()));
            i++;
        }
        return tokens;
    }
}

abstract class Statement { }
sealed class SqlStatement : Statement { public List<Token> Tokens; }
sealed class IfStatement : Statement { public List<Token> Condition; public Statement Then; public Statement Else; }
sealed class BlockStatement : Statement { public List<Statement> Body = new List<Statement>(); }
sealed class DeclareStatement : Statement { public List<(string Name, string Type, List<Token> Value)> Variables = new(); }
sealed class SetStatement : Statement { public string Name; public List<Token> Value; }
sealed class ExecStatement : Statement { public List<Token> Sql; }
sealed class CallStatement : Statement { public string Procedure; public List<List<Token>> Arguments = new(); }
sealed class TransactionStatement : Statement { public string Action; }
sealed class NoOpStatement : Statement { }

/// <summary>Splits a batch into statements; T-SQL does not need ';' between them.</summary>
sealed class Parser
{
    /// <summary>
    /// T-SQL statements missing from this set, such as WHILE or MERGE, do not end the statement
    /// before them, so they go to PostgreSQL joined to it.
    /// </summary>
    static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "COMMIT", "ROLLBACK",
        "EXEC", "EXECUTE", "CREATE", "DROP", "ALTER", "TRUNCATE", "PRINT", "RETURN", "WITH"
    };

    readonly List<Token> tokens;
    int position;

    Parser(List<Token> tokens) { this.tokens = tokens; }

    public static List<Statement> Parse(string sql)
    {
        var parser = new Parser(Lexer.Read(sql));
        var statements = new List<Statement>();
        bool first = true;
        while (parser.SkipSemicolons())
        {
            statements.Add(parser.ParseStatement(first));
            first = false;
        }
        return statements;
    }

    bool SkipSemicolons()
    {
        while (position < tokens.Count && tokens[position].IsSymbol(";")) position++;
        return position < tokens.Count;
    }

    Token Peek(int ahead = 0) => position + ahead < tokens.Count ? tokens[position + ahead] : null;

    Statement ParseStatement(bool firstOfBatch)
    {
        Token head = tokens[position];
        if (head.Is("IF"))
        {
            position++;
            var statement = new IfStatement { Condition = ReadUntilStatement(false) };
            SkipSemicolons();
            statement.Then = ParseStatement(false);
            SkipSemicolons();
            if (Peek() != null && Peek().Is("ELSE"))
            {
                position++;
                SkipSemicolons();
                statement.Else = ParseStatement(false);
            }
            return statement;
        }
        if (head.Is("BEGIN") || head.Is("COMMIT") || head.Is("ROLLBACK"))
        {
            Token next = Peek(1);
            if (head.Is("BEGIN") && (next == null || !(next.Is("TRAN") || next.Is("TRANSACTION"))))
            {
                position++;
                var block = new BlockStatement();
                while (SkipSemicolons() && !Peek().Is("END"))
                    block.Body.Add(ParseStatement(false));
                position++;
                return block;
            }
            position++;
            if (Peek() != null && (Peek().Is("TRAN") || Peek().Is("TRANSACTION") || Peek().Is("WORK"))) position++;
            return new TransactionStatement { Action = head.Text.ToUpperInvariant() };
        }
        if (head.Is("DECLARE"))
        {
            position++;
            var statement = new DeclareStatement();
            while (true)
            {
                string name = tokens[position++].Text;
                if (Peek().Is("AS")) position++;
                var type = new StringBuilder(tokens[position++].Text);
                if (Peek() != null && Peek().IsSymbol("("))
                {
                    while (!tokens[position].IsSymbol(")")) type.Append(tokens[position++].Text);
                    type.Append(tokens[position++].Text);
                }
                List<Token> value = null;
                if (Peek() != null && Peek().IsSymbol("="))
                {
                    position++;
                    value = ReadExpression();
                }
                statement.Variables.Add((name, type.ToString(), value));
                if (Peek() == null || !Peek().IsSymbol(",")) break;
                position++;
            }
            return statement;
        }
        if (head.Is("SET"))
        {
            position++;
            if (Peek() != null && Peek().Kind == TokenKind.Variable && Peek(1) != null && Peek(1).IsSymbol("="))
            {
                string name = tokens[position].Text;
                position += 2;
                return new SetStatement { Name = name, Value = ReadExpression() };
            }
            // Other SET forms, session options such as SET NOCOUNT ON among them, are read and
            // dropped, so they change nothing here, unlike in SQL Server.
            ReadUntilStatement(false);
            return new NoOpStatement();
        }
        if (head.Is("EXEC") || head.Is("EXECUTE"))
        {
            position++;
            if (Peek() != null && Peek().IsSymbol("("))
                return new ExecStatement { Sql = ReadExpression() };
            return ReadCall();
        }
        if (firstOfBatch && (head.Kind == TokenKind.Word || head.Kind == TokenKind.Identifier) && !StatementStarts.Contains(head.Text))
            return ReadCall();
        return new SqlStatement { Tokens = ReadUntilStatement(true) };
    }

    CallStatement ReadCall()
    {
        var call = new CallStatement();
        var name = new StringBuilder();
        while (Peek() != null && (Peek().Kind == TokenKind.Word || Peek().Kind == TokenKind.Identifier || Peek().IsSymbol(".")))
            name.Append(tokens[position++].Text);
        call.Procedure = name.ToString();
        List<Token> arguments = ReadUntilStatement(false);
        foreach (var argument in SplitTopLevel(arguments, ","))
            if (argument.Count > 0)
                call.Arguments.Add(argument);
        return call;
    }

    /// <summary>An expression after '=' in DECLARE or SET: up to a ',' or the next statement.</summary>
    List<Token> ReadExpression()
    {
        var result = new List<Token>();
        int depth = 0, cases = 0;
        while (position < tokens.Count)
        {
            Token token = tokens[position];
            if (depth == 0 && cases == 0 && (token.IsSymbol(";") || token.IsSymbol(",") || (result.Count > 0 && token.Kind == TokenKind.Word && StatementStarts.Contains(token.Text) && !token.Is("SELECT"))))
                break;
            if (depth == 0 && cases == 0 && result.Count > 0 && token.Is("SELECT"))
                break;
            Track(token, ref depth, ref cases);
            result.Add(token);
            position++;
            if (depth < 0) break;
        }
        return result;
    }

    /// <summary>The tokens of one statement (or of an IF condition): up to ';' or the next statement start.</summary>
    List<Token> ReadUntilStatement(bool isStatement)
    {
        var result = new List<Token>();
        int depth = 0, cases = 0;
        bool insertWithoutSelect = false, updateWithoutSet = false;
        if (isStatement && position < tokens.Count)
        {
            insertWithoutSelect = tokens[position].Is("INSERT");
            updateWithoutSet = tokens[position].Is("UPDATE");
        }
        while (position < tokens.Count)
        {
            Token token = tokens[position];
            if (depth == 0 && cases == 0 && result.Count > 0 || depth == 0 && cases == 0 && !isStatement)
            {
                if (token.IsSymbol(";")) break;
                if (token.Kind == TokenKind.Word && StatementStarts.Contains(token.Text) && (result.Count > 0 || !isStatement))
                {
                    Token previous = result.Count > 0 ? result[^1] : null;
                    bool continues = false;
                    if (token.Is("SELECT") && (insertWithoutSelect || (previous != null && (previous.Is("UNION") || previous.Is("ALL") || previous.Is("EXCEPT") || previous.Is("INTERSECT") || previous.Is("AS")))))
                        continues = true;
                    if (token.Is("SET") && updateWithoutSet)
                        continues = true;
                    if (token.Is("WITH") && previous != null)
                        continues = true;
                    if (!continues) break;
                    if (token.Is("SELECT")) insertWithoutSelect = false;
                    if (token.Is("SET")) updateWithoutSet = false;
                }
                if (token.Is("VALUES")) insertWithoutSelect = false;
            }
            Track(token, ref depth, ref cases);
            result.Add(token);
            position++;
        }
        return result;
    }

    static void Track(Token token, ref int depth, ref int cases)
    {
        if (token.IsSymbol("(")) depth++;
        else if (token.IsSymbol(")")) depth--;
        else if (token.Is("CASE")) cases++;
        else if (token.Is("END") && cases > 0) cases--;
    }

    public static List<List<Token>> SplitTopLevel(List<Token> tokens, string separator)
    {
        var parts = new List<List<Token>> { new List<Token>() };
        int depth = 0, cases = 0;
        foreach (Token token in tokens)
        {
            if (depth == 0 && cases == 0 && token.IsSymbol(separator))
            {
                parts.Add(new List<Token>());
                continue;
            }
            Track(token, ref depth, ref cases);
            parts[^1].Add(token);
        }
        return parts;
    }
}

/// <summary>Rewrites the T-SQL forms of one statement or expression into PostgreSQL.</summary>
static class Translator
{
    public static string ToPostgres(List<Token> tokens)
    {
        var list = new List<Token>(tokens);
        RewriteUpdateTargets(list);
        list = Rewrite(list);
        return Join(list);
    }

    /// <summary>T-SQL names the SET target with its table (UPDATE site SET site.x = ..); PostgreSQL does not.</summary>
    static void RewriteUpdateTargets(List<Token> tokens)
    {
        if (tokens.Count == 0 || !tokens[0].Is("UPDATE")) return;
        int depth = 0;
        bool inSet = false, atTarget = false;
        for (int i = 0; i < tokens.Count; i++)
        {
            Token token = tokens[i];
            if (token.IsSymbol("(")) depth++;
            if (token.IsSymbol(")")) depth--;
            if (depth != 0) continue;
            if (token.Is("SET")) { inSet = true; atTarget = true; continue; }
            if (token.Is("WHERE") || token.Is("FROM")) inSet = false;
            if (!inSet) continue;
            if (token.IsSymbol(",")) { atTarget = true; continue; }
            if (atTarget && i + 2 < tokens.Count && tokens[i + 1].IsSymbol(".") && !tokens[i + 2].IsSymbol("."))
            {
                tokens.RemoveRange(i, 2);
            }
            atTarget = false;
        }
    }

    static List<Token> Rewrite(List<Token> tokens)
    {
        var output = new List<Token>();
        for (int i = 0; i < tokens.Count; i++)
        {
            Token token = tokens[i];
            if (token.Kind == TokenKind.Identifier)
            {
                output.Add(new Token(TokenKind.Identifier, token.Text.ToLowerInvariant()));
                continue;
            }
            if (token.Is("CONVERT") && i + 1 < tokens.Count && tokens[i + 1].IsSymbol("("))
            {
                int close = MatchingParen(tokens, i + 1);
                var arguments = Parser.SplitTopLevel(tokens.GetRange(i + 2, close - i - 2), ",");
                output.AddRange(Lexer.Read(Convert(arguments)));
                i = close;
                continue;
            }
            if (token.Is("SELECT") && i + 2 < tokens.Count && tokens[i + 1].Is("TOP"))
            {
                string limit = tokens[i + 2].Text;
                if (limit == "(") limit = tokens[i + 3].Text;
                int skip = tokens[i + 2].IsSymbol("(") ? 4 : 2;
                int end = ScopeEnd(tokens, i);
                var inner = new List<Token> { token };
                inner.AddRange(tokens.GetRange(i + 1 + skip, end - i - 1 - skip));
                output.AddRange(Rewrite(inner));
                output.Add(new Token(TokenKind.Word, "LIMIT"));
                output.Add(new Token(TokenKind.Number, limit));
                i = end - 1;
                continue;
            }
            if (token.Is("ORDER") && i + 1 < tokens.Count && tokens[i + 1].Is("BY"))
            {
                int end = ScopeEnd(tokens, i);
                output.Add(token);
                output.Add(tokens[i + 1]);
                var items = Parser.SplitTopLevel(tokens.GetRange(i + 2, end - i - 2), ",");
                for (int k = 0; k < items.Count; k++)
                {
                    if (k > 0) output.Add(new Token(TokenKind.Symbol, ","));
                    output.AddRange(Rewrite(items[k]));
                    bool descending = items[k].Count > 0 && items[k][^1].Is("DESC");
                    output.Add(new Token(TokenKind.Word, descending ? "NULLS LAST" : "NULLS FIRST"));
                }
                i = end - 1;
                continue;
            }
            output.Add(token);
        }
        return output;
    }

    /// <summary>The end of the query a token belongs to: its closing ')' or the end of the statement.</summary>
    static int ScopeEnd(List<Token> tokens, int start)
    {
        int depth = 0;
        for (int i = start; i < tokens.Count; i++)
        {
            if (tokens[i].IsSymbol("(")) depth++;
            if (tokens[i].IsSymbol(")"))
            {
                if (depth == 0) return i;
                depth--;
            }
        }
        return tokens.Count;
    }

    static int MatchingParen(List<Token> tokens, int open)
    {
        int depth = 0;
        for (int i = open; i < tokens.Count; i++)
        {
            if (tokens[i].IsSymbol("(")) depth++;
            if (tokens[i].IsSymbol(")") && --depth == 0) return i;
        }
        throw new FormatException("Unbalanced parentheses");
    }

    /// <summary>CONVERT(type, value[, style]) as CAST or to_char.</summary>
    static string Convert(List<List<Token>> arguments)
    {
        string type = Join(arguments[0]).Replace(" ", "");
        string value = Join(Rewrite(arguments[1]));
        if (arguments.Count > 2)
        {
            // Only styles 105, 102 and 108 are known; any other style throws
            // NotSupportedException, where SQL Server accepts many more.
            string pattern = arguments[2][0].Text switch
            {
                "105" => "DD-MM-YYYY",
                "102" => "YYYY.MM.DD",
                "108" => "HH24:MI:SS",
                var style => throw new NotSupportedException("CONVERT style " + style)
            };
            string text = "to_char(" + value + ", '" + pattern + "')";
            int open = type.IndexOf('(');
            return open < 0 ? text : "left(" + text + ", " + type.Substring(open + 1).TrimEnd(')') + ")";
        }
        return "CAST(" + value + " AS " + PostgresType(type) + ")";
    }

    /// <summary>A T-SQL type name as PostgreSQL knows it.</summary>
    public static string PostgresType(string type)
    {
        type = type.Replace(" ", "");
        string baseType = type.Split('(')[0].ToLowerInvariant();
        switch (baseType)
        {
            case "numeric": case "decimal": return type.Contains('(') ? "numeric" + type.Substring(type.IndexOf('(')) : "numeric(18,0)";
            case "int": case "integer": return "integer";
            case "bigint": return "bigint";
            // tinyint becomes smallint, so negative values and values above 255 are kept, where
            // SQL Server rejects them as out of range.
            case "smallint": case "tinyint": return "smallint";
            // bit becomes smallint, so a value such as 2 stays 2, while SQL Server stores any
            // nonzero value in a bit as 1.
            case "bit": return "smallint";
            // All three become timestamp(3): datetime2 loses digits past milliseconds, where SQL
            // Server keeps up to seven, and smalldatetime keeps seconds, where SQL Server rounds
            // to the minute.
            case "datetime": case "smalldatetime": case "datetime2": return "timestamp(3)";
            case "image": case "varbinary": return "bytea";
            case "nvarchar": case "varchar": case "char": case "nchar":
                return (baseType.StartsWith("n") ? baseType.Substring(1) : baseType) + (type.Contains('(') && !type.Contains("max", StringComparison.OrdinalIgnoreCase) ? type.Substring(type.IndexOf('(')) : "");
            // A precision such as float(24) is dropped and double precision always given, while
            // SQL Server makes float(1) to float(24) a 4-byte real.
            case "float": return "double precision";
            default: return type;
        }
    }

    public static string Join(List<Token> tokens)
    {
        var sql = new StringBuilder();
        foreach (Token token in tokens)
        {
            if (sql.Length > 0) sql.Append(' ');
            switch (token.Kind)
            {
                case TokenKind.String: sql.Append('\'').Append(token.Text.Replace("'", "''")).Append('\''); break;
                case TokenKind.Identifier: sql.Append('"').Append(token.Text.Replace("\"", "\"\"")).Append('"'); break;
                case TokenKind.Variable: sql.Append('@').Append(VariableName(token.Text)); break;
                default: sql.Append(token.Text); break;
            }
        }
        return sql.ToString();
    }

    public static string VariableName(string variable) => variable.TrimStart('@').ToLowerInvariant();
}
