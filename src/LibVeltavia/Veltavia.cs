/*
 * Turns a string into a reversible code made only of digits, and back again. Toxify reverses the
 * string, mirrors each letter across the alphabet (Levi), swaps fixed letter pairs (Finglish),
 * writes every character as two digits, and reverses once more. Detox applies the inverse of each
 * step in the opposite order. Levi, Finglish and ReverseString each undo themselves when applied
 * twice, so only the two-digit encoding needs a separate decoder. No state is shared, and every
 * method builds a new string; characters missing from the encoding table come back from Detox as
 * '?'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LibVeltavia
{
	/// <summary>
	/// Stateless static helpers: only Detox and Toxify are public, and every other method is a
	/// single step of their pipeline.
	/// </summary>
	public static class Veltavia
	{
		/// <summary>
		/// Undoes Toxify: reversing first restores the digit order so the pairs line up, then
		/// decoding, Finglish and Levi remove Toxify's steps in last-to-first order. Example:
		/// "9152" reverses to "2519", decodes to "ys", Finglish gives "yz", Levi gives "ba", and
		/// the final reverse yields "ab". The input must have even length, as Toxify output does.
		/// </summary>
		public static string Detox(string token)
		{
			// Nested calls run innermost first, so the leftmost ReverseString is the last step.
			return ReverseString(Levi(Finglish(strmod_dijlish_out(ReverseString(token)))));
		}

		/// <summary>
		/// Example: "ab" reverses to "ba", Levi maps it to "yz", Finglish to "ys", the encoder to
		/// "2519", and the last reverse to "9152". The output is all digits and twice the token's
		/// length, and the final reverse also flips the two digits inside each pair.
		/// </summary>
		public static string Toxify(string token)
		{
			// Levi must run before Finglish here because Detox undoes Finglish first, and the two
			// maps do not commute: 'a' gives 'z' then 's' in this order, but 'o' then 'l' in the
			// other.
			return ReverseString(strmod_dijlish_in(Finglish(Levi(ReverseString(token)))));
		}
		
		/// <summary>
		/// Collects characters from last to first, then concatenates them in that order; an empty
		/// string gives an empty string.
		/// </summary>
		private static string ReverseString(string input)
		{
			List<char> t1 = new List<char>();
			for(int i=(input.Length-1);i>=0;i--)
			{
				t1.Add(input[i]);
			}
			
			string t2 = "";
			for(int i=0;i<input.Length;i++)
			{
				t2+=System.Convert.ToString(t1[i]);
			}

			return t2;
		}
		
		/// <summary>
		/// Swaps fixed letter pairs both ways (a/o, b/d, c/k, f/h, g/j, m/n, p/r, s/z, t/v, and the
		/// same for capitals) and leaves e, i, l, q, u, w, x and y as they are. Running it twice
		/// returns the input, which Detox relies on.
		/// </summary>
		private static string Finglish(string input)
		{
			List<char> t1 = new List<char>();
			for(int i=0;i<input.Length;i++)
			{
				switch(input[i])
				{
					case 'a':
						t1.Add('o');
						break;

					case 'b':
						t1.Add('d');
						break;

					case 'c':
						t1.Add('k');
						break;

					case 'd':
						t1.Add('b');
						break;

					case 'e':
						t1.Add('e');
						break;

					case 'f':
						t1.Add('h');
						break;

					case 'g':
						t1.Add('j');
						break;

					case 'h':
						t1.Add('f');
						break;

					case 'i':
						t1.Add('i');
						break;

					case 'j':
						t1.Add('g');
						break;

					case 'k':
						t1.Add('c');
						break;

					case 'l':
						t1.Add('l');
						break;

					case 'm':
						t1.Add('n');
						break;

					case 'n':
						t1.Add('m');
						break;

					case 'o':
						t1.Add('a');
						break;

					case 'p':
						t1.Add('r');
						break;

					case 'q':
						t1.Add('q');
						break;

					case 'r':
						t1.Add('p');
						break;

					case 's':
						t1.Add('z');
						break;

					case 't':
						t1.Add('v');
						break;

					case 'u':
						t1.Add('u');
						break;

					case 'v':
						t1.Add('t');
						break;

					case 'w':
						t1.Add('w');
						break;

					case 'x':
						t1.Add('x');
						break;

					case 'y':
						t1.Add('y');
						break;

					case 'z':
						t1.Add('s');
						break;

					case 'A':
						t1.Add('O');
						break;

					case 'B':
						t1.Add('D');
						break;

					case 'C':
						t1.Add('K');
						break;

					case 'D':
						t1.Add('B');
						break;

					case 'E':
						t1.Add('E');
						break;

					case 'F':
						t1.Add('H');
						break;

					case 'G':
						t1.Add('J');
						break;

					case 'H':
						t1.Add('F');
						break;

					case 'I':
						t1.Add('I');
						break;

					case 'J':
						t1.Add('G');
						break;

					case 'K':
						t1.Add('C');
						break;

					case 'L':
						t1.Add('L');
						break;

					case 'M':
						t1.Add('N');
						break;

					case 'N':
						t1.Add('M');
						break;

					case 'O':
						t1.Add('A');
						break;

					case 'P':
						t1.Add('R');
						break;

					case 'Q':
						t1.Add('Q');
						break;

					case 'R':
						t1.Add('P');
						break;

					case 'S':
						t1.Add('Z');
						break;

					case 'T':
						t1.Add('V');
						break;

					case 'U':
						t1.Add('U');
						break;

					case 'V':
						t1.Add('T');
						break;

					case 'W':
						t1.Add('W');
						break;

					case 'X':
						t1.Add('X');
						break;

					case 'Y':
						t1.Add('Y');
						break;

					case 'Z':
						t1.Add('S');
						break;

					// Anything outside A-Z and a-z, including digits and spaces, passes through
					// unchanged, keeping one output character per input character.
					default:
						t1.Add(input[i]);
						break;
				}
			}
						
			string t2 = "";
			// Bounded by input.Length because the switch adds exactly one character per input
			// character, so t1 and input have the same length.
			for(int i=0;i<input.Length;i++)
			{
				t2+=System.Convert.ToString(t1[i]);
			}

			return t2;
		}
		
		/// <summary>
		/// Mirrors each ASCII letter across the alphabet and keeps its case: a becomes z, b becomes
		/// y, m becomes n, and Z becomes A. Applying it twice gives the input back, and other
		/// characters pass through.
		/// </summary>
		private static string Levi(string input)
		{
			List<char> t1 = new List<char>();
			// Like Finglish, adds one output character per input character, so the join loop below
			// can be bounded by input.Length.
			for(int i=0;i<input.Length;i++)
			{
				switch(input[i])
				{
					case 'a':
						t1.Add('z');
						break;

					case 'b':
						t1.Add('y');
						break;

					case 'c':
						t1.Add('x');
						break;

					case 'd':
						t1.Add('w');
						break;

					case 'e':
						t1.Add('v');
						break;

					case 'f':
						t1.Add('u');
						break;

					case 'g':
						t1.Add('t');
						break;

					case 'h':
						t1.Add('s');
						break;

					case 'i':
						t1.Add('r');
						break;

					case 'j':
						t1.Add('q');
						break;

					case 'k':
						t1.Add('p');
						break;

					case 'l':
						t1.Add('o');
						break;

					case 'm':
						t1.Add('n');
						break;

					case 'n':
						t1.Add('m');
						break;

					case 'o':
						t1.Add('l');
						break;

					case 'p':
						t1.Add('k');
						break;

					case 'q':
						t1.Add('j');
						break;

					case 'r':
						t1.Add('i');
						break;

					case 's':
						t1.Add('h');
						break;

					case 't':
						t1.Add('g');
						break;

					case 'u':
						t1.Add('f');
						break;

					case 'v':
						t1.Add('e');
						break;

					case 'w':
						t1.Add('d');
						break;

					case 'x':
						t1.Add('c');
						break;

					case 'y':
						t1.Add('b');
						break;

					case 'z':
						t1.Add('a');
						break;

					case 'A':
						t1.Add('Z');
						break;

					case 'B':
						t1.Add('Y');
						break;

					case 'C':
						t1.Add('X');
						break;

					case 'D':
						t1.Add('W');
						break;

					case 'E':
						t1.Add('V');
						break;

					case 'F':
						t1.Add('U');
						break;

					case 'G':
						t1.Add('T');
						break;

					case 'H':
						t1.Add('S');
						break;

					case 'I':
						t1.Add('R');
						break;

					case 'J':
						t1.Add('Q');
						break;

					case 'K':
						t1.Add('P');
						break;

					case 'L':
						t1.Add('O');
						break;

					case 'M':
						t1.Add('N');
						break;

					case 'N':
						t1.Add('M');
						break;

					case 'O':
						t1.Add('L');
						break;

					case 'P':
						t1.Add('K');
						break;

					case 'Q':
						t1.Add('J');
						break;

					case 'R':
						t1.Add('I');
						break;

					case 'S':
						t1.Add('H');
						break;

					case 'T':
						t1.Add('G');
						break;

					case 'U':
						t1.Add('F');
						break;

					case 'V':
						t1.Add('E');
						break;

					case 'W':
						t1.Add('D');
						break;

					case 'X':
						t1.Add('C');
						break;

					case 'Y':
						t1.Add('B');
						break;

					case 'Z':
						t1.Add('A');
						break;

					default:
						t1.Add(input[i]);
						break;
				}
			}
						
			string t2 = "";
			for(int i=0;i<input.Length;i++)
			{
				t2+=System.Convert.ToString(t1[i]);
			}

			return t2;
		}
		
		/// <summary>
		/// Replaces each character with a two-digit code: space is 00, a-z are 01-26, A-Z are
		/// 27-52, digits 0-9 are 53-62, and punctuation runs from 63 to 94. Every code has exactly
		/// two digits, which lets strmod_dijlish_out split the result into fixed pairs; for
		/// example, "ys" becomes "2519".
		/// </summary>
		private static string strmod_dijlish_in(string input)
		{
			List<string> t1 = new List<string>();
			for(int i=0;i<input.Length;i++)
			{
				switch(input[i])
				{
					case ' ':	t1.Add("00");break;
					case 'a':	t1.Add("01");break;
					case 'b':	t1.Add("02");break;
					case 'c':	t1.Add("03");break;
					case 'd':	t1.Add("04");break;
					case 'e':	t1.Add("05");break;
					case 'f':	t1.Add("06");break;
					case 'g':	t1.Add("07");break;
					case 'h':	t1.Add("08");break;
					case 'i':	t1.Add("09");break;
					case 'j':	t1.Add("10");break;
					case 'k':	t1.Add("11");break;
					case 'l':	t1.Add("12");break;
					case 'm':	t1.Add("13");break;
					case 'n':	t1.Add("14");break;
					case 'o':	t1.Add("15");break;
					case 'p':	t1.Add("16");break;
					case 'q':	t1.Add("17");break;
					case 'r':	t1.Add("18");break;
					case 's':	t1.Add("19");break;
					case 't':	t1.Add("20");break;
					case 'u':	t1.Add("21");break;
					case 'v':	t1.Add("22");break;
					case 'w':	t1.Add("23");break;
					case 'x':	t1.Add("24");break;
					case 'y':	t1.Add("25");break;
					case 'z':	t1.Add("26");break;
					case 'A':	t1.Add("27");break;
					case 'B':	t1.Add("28");break;
					case 'C':	t1.Add("29");break;
					case 'D':	t1.Add("30");break;
					case 'E':	t1.Add("31");break;
					case 'F':	t1.Add("32");break;
					case 'G':	t1.Add("33");break;
					case 'H':	t1.Add("34");break;
					case 'I':	t1.Add("35");break;
					case 'J':	t1.Add("36");break;
					case 'K':	t1.Add("37");break;
					case 'L':	t1.Add("38");break;
					case 'M':	t1.Add("39");break;
					case 'N':	t1.Add("40");break;
					case 'O':	t1.Add("41");break;
					case 'P':	t1.Add("42");break;
					case 'Q':	t1.Add("43");break;
					case 'R':	t1.Add("44");break;
					case 'S':	t1.Add("45");break;
					case 'T':	t1.Add("46");break;
					case 'U':	t1.Add("47");break;
					case 'V':	t1.Add("48");break;
					case 'W':	t1.Add("49");break;
					case 'X':	t1.Add("50");break;
					case 'Y':	t1.Add("51");break;
					case 'Z':	t1.Add("52");break;
					case '0':	t1.Add("53");break;
					case '1':	t1.Add("54");break;
					case '2':	t1.Add("55");break;
					case '3':	t1.Add("56");break;
					case '4':	t1.Add("57");break;
					case '5':	t1.Add("58");break;
					case '6':	t1.Add("59");break;
					case '7':	t1.Add("60");break;
					case '8':	t1.Add("61");break;
					case '9':	t1.Add("62");break;
					case '~':	t1.Add("63");break;
					case '!':	t1.Add("64");break;
					case '@':	t1.Add("65");break;
					case '#':	t1.Add("66");break;
					case '$':	t1.Add("67");break;
					case '%':	t1.Add("68");break;
					// 68 is followed by 70, and 69 is not used for any listed character.
					case '^':	t1.Add("70");break;
					case '&':	t1.Add("71");break;
					case '*':	t1.Add("72");break;
					case '(':	t1.Add("73");break;
					case ')':	t1.Add("74");break;
					case '{':	t1.Add("75");break;
					case '}':	t1.Add("76");break;
					case '[':	t1.Add("77");break;
					case ']':	t1.Add("78");break;
					case ',':	t1.Add("79");break;
					case '.':	t1.Add("80");break;
					case '/':	t1.Add("81");break;
					case '\\':	t1.Add("82");break;
					case '-':	t1.Add("83");break;
					case '=':	t1.Add("84");break;
					case '_':	t1.Add("85");break;
					case '+':	t1.Add("86");break;
					case '<':	t1.Add("87");break;
					case '>':	t1.Add("88");break;
					case ':':	t1.Add("89");break;
					case ';':	t1.Add("90");break;
					case '\'':	t1.Add("91");break;
					case '"':	t1.Add("92");break;
					case '|':	t1.Add("93");break;
					case '?':	t1.Add("94");break;
					// Any character not listed, such as a tab or a non-ASCII letter, is written as
					// 69, which decodes to '?', so such characters do not survive a round trip.
					default:	t1.Add("69");break;
				}
			}
			
			string t2 = "";
			for(int i=0;i<t1.Count;i++)
			{
				t2+=t1[i];
			}

			return t2;
		}
		
		/// <summary>
		/// Reads the input two digits at a time and maps each pair back to the character
		/// strmod_dijlish_in wrote for it. The input length must be even: with an odd length, the
		/// last pass reads input[i+1] past the end and throws IndexOutOfRangeException.
		/// </summary>
		private static string strmod_dijlish_out(string input)
		{
			List<char> t1 = new List<char>();
			for(int i=0;i<input.Length;i+=2)
			{
				string t = "";
				// Builds the two-character key compared below; for example, '2' and '5' give "25",
				// which decodes to 'y'.
				t+=System.Convert.ToString(input[i]);
				t+=System.Convert.ToString(input[i+1]);
				
				// Codes 00 to 94 map back to the characters the encoder used, while 69 and any
				// pair outside the table, such as "99" or a non-digit pair, all become '?', the
				// same as 94.
				if(t=="00"){t1.Add(' ');}
				else if(t=="01"){t1.Add('a');}
				else if(t=="02"){t1.Add('b');}
				else if(t=="03"){t1.Add('c');}
				else if(t=="04"){t1.Add('d');}
				else if(t=="05"){t1.Add('e');}
				else if(t=="06"){t1.Add('f');}
				else if(t=="07"){t1.Add('g');}
				else if(t=="08"){t1.Add('h');}
				else if(t=="09"){t1.Add('i');}
				else if(t=="10"){t1.Add('j');}
				else if(t=="11"){t1.Add('k');}
				else if(t=="12"){t1.Add('l');}
				else if(t=="13"){t1.Add('m');}
				else if(t=="14"){t1.Add('n');}
				else if(t=="15"){t1.Add('o');}
				else if(t=="16"){t1.Add('p');}
				else if(t=="17"){t1.Add('q');}
				else if(t=="18"){t1.Add('r');}
				else if(t=="19"){t1.Add('s');}
				else if(t=="20"){t1.Add('t');}
				else if(t=="21"){t1.Add('u');}
				else if(t=="22"){t1.Add('v');}
				else if(t=="23"){t1.Add('w');}
				else if(t=="24"){t1.Add('x');}
				else if(t=="25"){t1.Add('y');}
				else if(t=="26"){t1.Add('z');}
				else if(t=="27"){t1.Add('A');}
				else if(t=="28"){t1.Add('B');}
				else if(t=="29"){t1.Add('C');}
				else if(t=="30"){t1.Add('D');}
				else if(t=="31"){t1.Add('E');}
				else if(t=="32"){t1.Add('F');}
				else if(t=="33"){t1.Add('G');}
				else if(t=="34"){t1.Add('H');}
				else if(t=="35"){t1.Add('I');}
				else if(t=="36"){t1.Add('J');}
				else if(t=="37"){t1.Add('K');}
				else if(t=="38"){t1.Add('L');}
				else if(t=="39"){t1.Add('M');}
				else if(t=="40"){t1.Add('N');}
				else if(t=="41"){t1.Add('O');}
				else if(t=="42"){t1.Add('P');}
				else if(t=="43"){t1.Add('Q');}
				else if(t=="44"){t1.Add('R');}
				else if(t=="45"){t1.Add('S');}
				else if(t=="46"){t1.Add('T');}
				else if(t=="47"){t1.Add('U');}
				else if(t=="48"){t1.Add('V');}
				else if(t=="49"){t1.Add('W');}
				else if(t=="50"){t1.Add('X');}
				else if(t=="51"){t1.Add('Y');}
				else if(t=="52"){t1.Add('Z');}
				else if(t=="53"){t1.Add('0');}
				else if(t=="54"){t1.Add('1');}
				else if(t=="55"){t1.Add('2');}
				else if(t=="56"){t1.Add('3');}
				else if(t=="57"){t1.Add('4');}
				else if(t=="58"){t1.Add('5');}
				else if(t=="59"){t1.Add('6');}
				else if(t=="60"){t1.Add('7');}
				else if(t=="61"){t1.Add('8');}
				else if(t=="62"){t1.Add('9');}
				else if(t=="63"){t1.Add('~');}
				else if(t=="64"){t1.Add('!');}
				else if(t=="65"){t1.Add('@');}
				else if(t=="66"){t1.Add('#');}
				else if(t=="67"){t1.Add('$');}
				else if(t=="68"){t1.Add('%');}
				else if(t=="70"){t1.Add('^');}
				else if(t=="71"){t1.Add('&');}
				else if(t=="72"){t1.Add('*');}
				else if(t=="73"){t1.Add('(');}
				else if(t=="74"){t1.Add(')');}
				else if(t=="75"){t1.Add('{');}
				else if(t=="76"){t1.Add('}');}
				else if(t=="77"){t1.Add('[');}
				else if(t=="78"){t1.Add(']');}
				else if(t=="79"){t1.Add(',');}
				else if(t=="80"){t1.Add('.');}
				else if(t=="81"){t1.Add('/');}
				else if(t=="82"){t1.Add('\\');}
				else if(t=="83"){t1.Add('-');}
				else if(t=="84"){t1.Add('=');}
				else if(t=="85"){t1.Add('_');}
				else if(t=="86"){t1.Add('+');}
				else if(t=="87"){t1.Add('<');}
				else if(t=="88"){t1.Add('>');}
				else if(t=="89"){t1.Add(':');}
				else if(t=="90"){t1.Add(';');}
				else if(t=="91"){t1.Add('\'');}
				else if(t=="92"){t1.Add('"');}
				else if(t=="93"){t1.Add('|');}
				else if(t=="94"){t1.Add('?');}
				else if(t=="69"){t1.Add('?');}
				else { t1.Add('?'); }
			}
			
			// Joins the decoded characters, so the result has half the input's length.
			string t2 = "";
			for(int i=0;i<t1.Count;i++)
			{
				t2+=System.Convert.ToString(t1[i]);
			}

			return t2;
		}
	}
}
