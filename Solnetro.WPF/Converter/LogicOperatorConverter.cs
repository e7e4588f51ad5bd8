/*
 * Turns an int or uint into a bool by testing it against a condition held in the string parameter,
 * such as ">=3" or "!=0". The public Convert first brings the value to an int. The private Convert
 * then splits the parameter with ParseOperator, parses the remaining text with ParseOperand and
 * applies the comparison. Any input that cannot be parsed throws ArgumentException instead of
 * returning UnsetValue. The binding is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(int), typeof(bool))]
    public class LogicOperatorConverter : IValueConverter
    {
        /// <summary>
        /// Invalid is what ParseOperator returns when no known operator starts the parameter.
        /// </summary>
        private enum Operator
        {
            Invalid,
            EQ,
            NE,
            LT,
            LE,
            GT,
            GE
        }

        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // In the default unchecked context a uint above int.MaxValue wraps around, so
            // 4294967295 compares as -1. Long, string, null and any other type throw.
            int i = value is uint ? (int)(uint)value
                                  : value is int ? (int)value
                                                 : throw new ArgumentException(string.Format("'{0}' is not a valid integer number", value));

            return Convert(i, parameter);
        }

        private static bool Convert(int operand1, object parameter)
        {
            string param = parameter as string;

            if (param != null)
            {
                Operator op = ParseOperator(param, out int operatorLength);

                if (op != Operator.Invalid)
                {
                    // operatorLength is the number of characters the operator used, and the slice
                    // keeps the rest; "<=10" gives "10".
                    int operand2 = ParseOperand(param[(operatorLength)..]);

                    switch (op)
                    {
                        case Operator.EQ: return operand1 == operand2;
                        case Operator.NE: return operand1 != operand2;
                        case Operator.LT: return operand1  < operand2;
                        case Operator.LE: return operand1 <= operand2;
                        case Operator.GT: return operand1  > operand2;
                        case Operator.GE: return operand1 >= operand2;
                    }
                }
            }

            // This is reached for a null or non-string parameter, or when no operator is
            // recognised, as with "==" alone or "=5".
            throw new ArgumentException(string.Format("'{0}' doesn't contains a valid operator", parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region helper
        private static int ParseOperand(string operand)
        {
            // Uses the current culture with NumberStyles.Integer, so surrounding whitespace and a
            // sign are accepted: "<= -5" gives LE and -5.
            return !int.TryParse(operand, out int i) ? throw new ArgumentException(string.Format("'{0}' is not a valid integer number", operand))
                                                     : i;
        }

        /// <summary>
        /// Recognises ==, !=, &lt;=, &gt;=, &lt; and &gt;. A two-character operator needs at least
        /// one character after it; otherwise "&lt;=" falls back to LT with operand "=", and
        /// ParseOperand then throws.
        /// </summary>
        private static Operator ParseOperator(string parameter, out int operatorLength)
        {
            int paramLength = parameter.Length;

            // The shortest valid parameter has two characters, a one-character operator and one
            // digit, as in ">0".
            if (paramLength >= 2)
            {
                switch (parameter[0])
                {
                    case '!':
                        {
                            if (paramLength >= 3 && parameter[1] == '=')
                            {
                                operatorLength = 2;
                                return Operator.NE;
                            }
                        }
                        // A '!' or '=' that is not followed by '=' and an operand ends as Invalid.
                        break;

                    case '=':
                        {
                            if (paramLength >= 3 && parameter[1] == '=')
                            {
                                operatorLength = 2;
                                return Operator.EQ;
                            }
                        }
                        break;

                    case '<':
                        {
                            if (paramLength >= 3 && parameter[1] == '=')
                            {
                                operatorLength = 2;
                                return Operator.LE;
                            }
                            else
                            {
                                // With one character, "<5" gives LT and operand "5".
                                operatorLength = 1;
                                return Operator.LT;
                            }
                        }

                    case '>':
                        {
                            if (paramLength >= 3 && parameter[1] == '=')
                            {
                                operatorLength = 2;
                                return Operator.GE;
                            }
                            else
                            {
                                operatorLength = 1;
                                return Operator.GT;
                            }
                        }
                }
            }

            operatorLength = 0;
            return Operator.Invalid;
        }
        #endregion
    }
}
