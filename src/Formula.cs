/*
 * Computes a formula written in infix with brackets, its numbers, operators (+ - * /) and brackets
 * separated by spaces, e.g. "( 1 + 2 ) * 3".
 */
using System;
using System.Globalization;

/// <summary>
/// Recursive descent over the tokens, with one cursor, pos, shared by reference. Sum handles + and
/// -, Product handles * and /, and Operand handles a number or a bracketed Sum. This is why * and /
/// bind tighter than + and -, and why each level works left to right. For example, "( 1 + 2 ) * 3"
/// gives 3 * 3 = 9.
/// </summary>
public static class Formula
{
	public static double Compute(string formula)
	{
		int pos = 0;
		return Sum(formula.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), ref pos);
	}

	static double Sum(string[] tokens, ref int pos)
	{
		double value = Product(tokens, ref pos);
		while (pos < tokens.Length && (tokens[pos] == "+" || tokens[pos] == "-"))
		{
			// Left to right: "8 - 2 - 1" is (8 - 2) - 1 = 5.
			bool add = tokens[pos++] == "+";
			double right = Product(tokens, ref pos);
			value = add ? value + right : value - right;
		}
		return value;
	}

	static double Product(string[] tokens, ref int pos)
	{
		double value = Operand(tokens, ref pos);
		while (pos < tokens.Length && (tokens[pos] == "*" || tokens[pos] == "/"))
		{
			bool multiply = tokens[pos++] == "*";
			double right = Operand(tokens, ref pos);
			value = multiply ? value * right : value / right;
		}
		return value;
	}

	static double Operand(string[] tokens, ref int pos)
	{
		if (tokens[pos] != "(")
			return double.Parse(tokens[pos++], CultureInfo.InvariantCulture);
		pos++;
		double value = Sum(tokens, ref pos);
		// This steps past the closing bracket.
		pos++;
		return value;
	}
}
