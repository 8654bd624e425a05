/*
 * Evaluates arithmetic with +, -, *, /, parentheses and a leading minus, using a predictive parser
 * driven by an explicit work stack instead of recursion. The work stack holds grammar steps as
 * delegates and expected terminal characters. Parse runs a step when a delegate is on top;
 * otherwise it matches the terminal against the token that Scan produced. Values travel on a
 * separate double stack that the operator steps combine. Any mismatch or unreadable number makes
 * the result NaN.
 */
using System.Globalization;

namespace WinFormsExtension;

public class StringCalculator
{

	private enum State { TestStack, Terminal, End, Error }
	private delegate void Method();

	private readonly Stack<object> _stackWork;
	private readonly Stack<double> _stackArgs;

	private double _result;
	private string _expression = string.Empty;
	private int _pos;
	private int _maxPos;
	private bool _exp;

	public StringCalculator() {
		_stackArgs = new Stack<double>();
		_stackWork = new Stack<object>();
	}

	private char Token { get; set; }
	private State CurrentState { get; set; }

	private double Argument() => _stackArgs.Pop();
	/// <summary>
	/// An empty or blank string fails, because Scan yields EOL and Start accepts only a number, '('
	/// or '-'.
	/// </summary>
	public bool Check(string expression) => !double.IsNaN(Calc(expression));
	public bool Calc<T>(string expression, out T value) {
		double result = Calc(expression);
		if (double.IsNaN(result)) {
			value = default(T);
			return false;
		}

		// For integer T, Convert rounds half to even: 2.5 becomes 2. A value T cannot hold, like
		// 1/0 for int, fails.
		try {
			value = (T)Convert.ChangeType(result, typeof(T));
		}
		catch (OverflowException) {
			value = default(T);
			return false;
		}
		return true;
	}

	/// <summary>
	/// All parser state lives in fields that are reset here, so one instance serves repeated calls,
	/// but concurrent calls on it interfere. Example: "2*(3-1)" returns 4.
	/// </summary>
	public double Calc(string expression) {
		_expression = expression;
		_stackWork.Clear();
		_stackArgs.Clear();

		Token = EOL;
		_pos = 0;
		_maxPos = _expression.Length;

		Parse();
		return _result;
	}

	private void Push(Method method) => _stackWork.Push(method);
	private void Push(char token) => _stackWork.Push(token);
	private void Push(double arg) => _stackArgs.Push(arg);

	private const string _tokens = "*/()\r\n";
	private const char EOL = '\0';
	private const char Number = '\x01';
	private const char NotTerminal = '\xff';

	/// <summary>
	/// The EOL pushed first is never popped, since Terminal state ends or errors before matching
	/// it, so Peek never meets an empty stack.
	/// </summary>
	private char Terminal => _stackWork.Peek() is char ch ? ch : NotTerminal;
	private bool AtEnd => Token == EOL && Terminal == EOL;

	private void Parse() {
		Push(EOL);
		Push(Start);
		Scan();
		do
		{
			switch (CurrentState) {
			case State.TestStack:
			if (Terminal != NotTerminal)
				CurrentState = State.Terminal;
			else
				((Method)_stackWork.Pop())();
			break;
			case State.Terminal:
			if (AtEnd)
				CurrentState = State.End;
			else if (Terminal == Token) {
				_stackWork.Pop();
				Scan();
			}
			else
				CurrentState = State.Error;
			break;
			case State.Error:
			_result = double.NaN;
			CurrentState = State.End;
			break;
			}
		}
		while (CurrentState != State.End);
	}

	private void Scan() {
		CurrentState = State.TestStack;
		_exp = false;
		while (_pos < _maxPos && char.IsWhiteSpace(_expression[_pos]))
			++_pos;
		char ch = _pos < _maxPos ? _expression[_pos] : EOL;
		if (IsToken(ch))
		{
			Token = ch;
			++_pos;
		}
		else if (char.IsDigit(ch) || ch == '.')
		{
			// A number runs up to whitespace or a token, so "1,5" or "2x" is taken whole and then
			// fails to parse.
			int p = _pos + 1;
			for (; p < _maxPos; ++p)
			{
				ch = _expression[p];
				if (char.IsWhiteSpace(ch) || IsToken(ch, _expression[p - 1]))
					break;
				// Right after the e, + and - are not tokens, so "1e-3" scans as one number; a
				// second e is an error.
				if (ch == 'e' || ch == 'E')
				{
					_exp = !_exp;
					if (!_exp)
					{
						CurrentState = State.Error;
						return;
					}
				}
			}
			// Token becomes Number even when parsing fails; the parsed value waits in _result
			// until Factor pushes it. The decimal point is '.' under every culture.
			Token = Number;
			if (!double.TryParse(_expression.Substring(_pos, p - _pos), NumberStyles.Float, CultureInfo.InvariantCulture, out _result))
				CurrentState = State.Error;
			_pos = p;
		}
		else
			CurrentState = State.Error;
	}

	private bool IsToken(char ch, char prev = EOL) => (ch == EOL | ((prev != 'e' && prev != 'E' &&
		(ch == '-' || ch == '+')) || _tokens.IndexOf(ch) > -1));

	/// <summary>
	/// PopResult sits under Expression, so it runs only after the whole expression has left its
	/// value on the argument stack.
	/// </summary>
	private void Start() {
		switch (Token)
		{
		case Number:
		case '(':
		case '-':
			Push(PopResult);
			Push(Expression);
			break;
		default:
			CurrentState = State.Error;
			break;
		}
	}

	private void PopResult() {
		_result = Argument();
	}

	private void Expression() {
		switch (Token)
		{
		case Number:
		case '(':
			Push(AddOrSub);
			Push(Term);
			break;
		case '-':
			Push(Sign);
			Push(Token);
			break;
		default:
			CurrentState = State.Error;
			break;
		}
	}

	private void Sign() {
		switch (Token)
		{
		// Negates the scanned number before Factor pushes it; for '(' ChangeSign negates the
		// term the group starts, before AddOrSub goes on.
		case Number:
			_result = -_result;
			break;
		case '(':
			Push(AddOrSub);
    		Push(ChangeSign);
			Push(Term);
			return;
		default:
			CurrentState = State.Error;
			return;
		}
		// Expression then resumes on the negated number: "-2+3" pushes -2, then adds 3 for 1.
		Push(Expression);
	}

	private void ChangeSign() {
		_stackArgs.Push(Argument() * -1);
	}

	/// <summary>
	/// Pushes run in reverse order: the operator is matched first, Term leaves the right operand,
	/// Add or Sub combines the top two values, and AddOrSub loops. A ')' or EOL ends the loop and
	/// is left for the terminal matcher.
	/// </summary>
	private void AddOrSub() {
		Method method;
		switch (Token)
		{
		case '+':
			method = Add;
			break;
		case '-':
			method = Sub;
			break;
		case ')':
		case EOL:
			return;
		default:
			CurrentState = State.Error;
			return;
		}
		Push(AddOrSub);
		Push(method);
		Push(Term);
		Push(Token);
	}

	private void Term() {
		switch (Token)
		{
		case Number:
		case '(':
			Push(MulOrDiv);
			Push(Factor);
			break;
		default:
			CurrentState = State.Error;
			break;
		}

	}

	private void MulOrDiv() {
		Method method;
		switch (Token)
		{
		case '*':
			method = Mul;
			break;
		case '/':
			method = Div;
			break;
		// Two operands in a row, as in "2 3" or "2(3)", fail here; any other token ends the term
		// and is left for AddOrSub.
		case Number:
		case '(':
			CurrentState = State.Error;
			return;
		default:
			return;
		}
		// Each operator is applied as soon as its right factor is parsed, so "8/4/2" gives (8/4)/2
		// = 1.
		Push(MulOrDiv);
		Push(method);
		Push(Factor);
		Push(Token);
	}

	/// <summary>
	/// For '(' the code pushes ')' beneath Expression, so the group must close. A '-' here, as in
	/// "2*-3", fails.
	/// </summary>
	private void Factor() {
		switch (Token)
		{
		case Number:
			Push(_result);
			Push(Token);
			break;
		case '(':
			Push(')');
			Push(Expression);
			Push(Token);
			break;
		default:
			CurrentState = State.Error;
			break;
		}
	}

	private void Add() {
		_stackArgs.Push(Argument() + Argument());
	}

	private void Sub() {
		// The right operand is on top: "5-2" pops 2, then 5, and pushes 3.
		double sec = Argument();
		_stackArgs.Push(Argument() - sec);
	}

	private void Mul() => _stackArgs.Push(Argument() * Argument());

	private void Div() {
		double sec = Argument();
		// 1/0 gives infinity and counts as a success; 0/0 gives NaN, so Check returns false.
		_stackArgs.Push(Argument() / sec);
	}
}
