using System;
using System.IO;

/*
 * A simple tokenizer for PTX text files. 
 * Attempts to read past the end of the stream cause exceptions.
 */
namespace Bradanor.Wh3D
{
	/// <summary>
	/// Tokenizer for sectioned text files.
	/// </summary>
	public class TextParser
	{
		public enum State
		{
			Ended,
			Element,
			Section
		}

		TextReader m_TextReader;
		int m_SectionDepth;
		State m_CurState;
		string m_CurElement;
		/// <summary>
		/// One-character lookahead, -1 at end of stream; every step reads the next character into
		/// it.
		/// </summary>
		int m_C;

		public State CurState {get{return m_CurState;}}
		public bool MoreData {get {return m_CurState != State.Ended;}}
		public string CurElement{get {return m_CurElement;}}

		/// <summary>
		/// Default constructor called to make an object instance empty and uninitialized
		/// </summary>
		public TextParser()
		{
			m_CurState = State.Ended;
			m_SectionDepth = 0;
			m_C = -1;
		}
		/// <summary>
		/// Used to initiate parsing the source
		/// </summary>
		/// <param name="src">TextReader with parser input</param>
		public TextParser(TextReader src) : this()
		{
			m_TextReader = src;
			m_CurState = State.Element;
			// The first character must be loaded before Advance, which always inspects m_C.
			m_C = m_TextReader.Read();
			Advance();
		}
		/// <summary>
		/// Used to initiate parsing the source
		/// </summary>
		/// <param name="src">stream with parser input</param>
		public TextParser(Stream src) : this(new StreamReader(src))
		{
		}
		/// <summary>
		/// Check if character is a white space
		/// </summary>
		/// <param name="c">character</param>
		/// <returns>true if character is \n \r space or \t</returns>
		public bool IsSpaceChar(int c)
		{
			return (c == ' ') || (c == '\t') || (c == '\n') || (c == '\r');
		}
		/// <summary>
		/// Skip to the next element
		/// </summary>
		public void Advance()
		{
			//skip to the first non space char
			if(m_CurState == State.Ended) throw new Exception("Attempt to read element past the end of text");
			while(m_C != -1 && IsSpaceChar(m_C))
				m_C = m_TextReader.Read();

			//if we have nothing left, stop
			if(m_C == -1) 
			{
				// Running out of text inside a section is an error rather than a normal end.
				if(m_SectionDepth > 0) 
					throw new Exception("Unmatched {");
				m_CurState = State.Ended;
				m_CurElement = null;
				return;
			}
			
			//read element until first spacing char or a { or }
			m_CurElement = "";
			// A quoted element may contain spaces and braces; the closing quote is dropped, and
			// there is no escape for a quote inside.
			if(m_C == '\"')
			{
				m_C = m_TextReader.Read();
				if(m_C == -1) 
					throw new Exception("Opening quote at the end of text");
				while(m_C != '\"')
				{
					m_CurElement += (char)m_C;
					m_C = m_TextReader.Read();
					if(m_C == -1) 
						throw new Exception("File terminated unexpectedly while parsing a quoted string");
				}
				m_C = m_TextReader.Read();
			}
			else do
			{
				char c = (char)m_C;
				m_CurElement += c;
				m_C = m_TextReader.Read();
				// Braces always form one-character elements, because the loop stops before a brace
				// that is not the first character.
				if(c == '}')
				{
					if(m_SectionDepth > 0)
					{
						// Here Ended marks the end of the current section, not of the text;
						// LeaveSection resumes reading after the brace.
						m_CurState = State.Ended;
						return;
					}
					throw new Exception("Unmatched }");
				}
				if(c == '{')
				{
					// The parser stays on the brace until EnterSection steps inside.
					m_CurState = State.Section;
					return;
				}
			}
			while(m_C != -1 && m_C != '{' && m_C != '}' && !IsSpaceChar(m_C));
			
			m_CurState = State.Element;
		}
		public string Read()
		{
			// When the state is Ended, Advance throws, so Read cannot run past the end of a
			// section.
			string r = m_CurElement;
			Advance();
			return r;
		}
		/// <summary>
		/// This reads a name followed by its value. If the name is absent, it returns null and
		/// consumes nothing.
		/// </summary>
		public string ReadNamedOrSkip(string name)
		{ 
			if(IsAtName(name)) 
			{
				Advance(); 
				return Read();
			}
			return null;
		}
		public string ReadNamed(string name)
		{
			ExpectName(name);
			return Read();
		}
		public bool IsAtName(string name)
		{
			// Names match case-insensitively.
			return m_CurState != State.Ended && 
				string.Compare(name,CurElement,true)==0;
		}
		public void ExpectName(string name)
		{
			if(!IsAtName(name))
				throw new Exception("Expected \"" + name + "\", got \"" + CurElement + "\"");
			Advance();
		}
		public void EnterSection()
		{
			if(m_CurState != State.Section) 
				throw new Exception("Section is expected");
			m_SectionDepth ++;
			Advance();
		}
		public void LeaveSection()
		{
			if(m_SectionDepth == 0)
				throw new Exception("Attempt to leave section without entering it");
			// A section can be left only after its closing brace is reached.
			if(m_CurState != State.Ended)
				throw new Exception("Attempt to leave section before all data is read");
			m_SectionDepth --;
			m_CurState = State.Element;
			Advance();
		}
		public bool EnterNamedOrSkip(string dname)
		{
			if(IsAtName(dname))
			{
				Advance();
				EnterSection();
				return true;
			}
			return false;
		}
		public void SkipToEnd()
		{
			if(m_SectionDepth == 0)
				throw new Exception("Its pointless to skip not within section");
			int depth = m_SectionDepth;
			// Nested sections are entered and left until the closing brace of the starting section
			// is reached; the caller still has to call LeaveSection.
			while(m_CurState != State.Ended || m_SectionDepth > depth)
			{
				if(m_CurState == State.Section) 
					EnterSection();
				else if(m_CurState != State.Ended) 
					Advance();
				else
					LeaveSection();
			}
		}
	}
}
