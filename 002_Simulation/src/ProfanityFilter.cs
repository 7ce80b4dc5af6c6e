/*
 * Censors chat text against per-language word lists loaded from Resources. Load builds a character
 * trie of banned words, plus lists of alternative characters and skip characters. Censor walks the
 * trie from every position of a lowercased copy, recording the start and end index of each match,
 * then masks those ranges in the original text with tildes. The match indexes and the original
 * message live in instance fields shared by Censor, the search and the masking step, so calls on
 * one instance must not overlap. If any dictionary is missing, Censor returns its input unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

sealed class ProfanityFilter
{
    /// <summary>
    /// Trie root; only its children are ever searched, so its own character is never compared.
    /// </summary>
    private ProfanityNode m_rootNode;
    private string m_originalChatMsg;
    /// <summary>
    /// Parallel lists: entry i of each gives the inclusive start and end index of one match.
    /// </summary>
    private List<int> m_stopPointsStart = new List<int>();
    private List<int> m_stopPointsEnd = new List<int>();
    /// <summary>
    /// Each entry lets a message character (key) stand for a dictionary letter (alt).
    /// </summary>
    private List<ProfanityAlternative> m_alternatives = new List<ProfanityAlternative>();

    /// <summary>
    /// Characters that may sit between letters of a word without breaking the match.
    /// </summary>
    private List<char> m_skipChars = new List<char>();

    private bool m_validDictionaries = false;
    private bool m_filterOn = true;
    /// <summary>
    /// Set by Load whether or not the dictionaries were found, so IsLoaded means only that Load has
    /// run.
    /// </summary>
    private bool m_initialized = false;

    public void Load(string lang)
    {
        string wFile = "ProfanityFilter/" + lang + "/DefWords_" + lang;
        TextAsset wordDictionary = Resources.Load(wFile) as TextAsset;

        string aFile = "ProfanityFilter/" + lang + "/Alternatives_" + lang;
        TextAsset alternativesDictionary = Resources.Load(aFile) as TextAsset;

        string sFile = "ProfanityFilter/" + lang + "/Skipchars_" + lang;
        TextAsset skipCharsDictionary = Resources.Load(sFile) as TextAsset;

        // All three files are required; if any one is missing, the tree is not built and Censor
        // passes text through.
        m_validDictionaries = (skipCharsDictionary != null && wordDictionary != null && alternativesDictionary != null);
        if (m_validDictionaries)
        {
            CreateTree(wordDictionary, alternativesDictionary, skipCharsDictionary);
        }
        else
        {
            Print.Log("Missing dictionaries. Profanity filtering turned off.");
        }

        m_initialized = true;
    }

    public void SetEnabled(bool enabled)
    {
        m_filterOn = enabled;
    }

    public bool IsLoaded()
    {
        return m_initialized;
    }

    private void CreateTree(TextAsset wordDictionary, TextAsset alternativesDictionary, TextAsset skipChars)
    {
        ClearNodeTree();

        // Words may be separated by newlines, commas or carriage returns; empty pieces are
        // dropped.
        string[] words = wordDictionary.text.Split(new char[] { '\n', ',', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        InsertWords(new List<string>(words));

        InsertAlternatives(alternativesDictionary);

        InsertSkipChars(skipChars);
    }

    private void ClearNodeTree()
    {
        m_rootNode = null;
        // A fresh root discards any earlier tree, so calling Load again replaces the dictionaries
        // rather than merging them.
        m_rootNode = new ProfanityNode('r');
        m_originalChatMsg = string.Empty;
        m_stopPointsStart.Clear();
        m_stopPointsEnd.Clear();
        m_alternatives.Clear();
        m_skipChars.Clear();
    }

    private void InsertSkipChars(TextAsset skipChars)
    {
        if (skipChars != null)
        {
            string[] chars = skipChars.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string s in chars)
            {
                // Only the first character of each line is used.
                m_skipChars.Add(s[0]);
            }
        }
    }

    private void InsertAlternatives(TextAsset alternativesDictionary)
    {
        if (alternativesDictionary != null)
        {
            string[] alternatives = alternativesDictionary.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string s in alternatives)
            {
                // Shorter lines are ignored. The first character is the key seen in the message
                // and the third is the letter it may stand for. For example, a line with '4' first
                // and 'a' third lets "4" match "a".
                if (s.Length >= 3)
                {
                    ProfanityAlternative newAlternativeSet = new ProfanityAlternative(s[0], s[2]);
                    m_alternatives.Add(newAlternativeSet);
                }
            }
        }
    }

    /// <summary>
    /// Builds the trie by reusing existing child nodes and adding missing ones. The node for a
    /// word's last character is marked as a terminator, so a word that is a prefix of a longer one
    /// still ends a match. Duplicate words change nothing.
    /// </summary>
    private void InsertWords(List<string> words)
    {
        int i;
        ProfanityNode node;

        foreach (string word in words)
        {
            node = m_rootNode;

            for (i = 0; i < word.Length; i++)
            {
                char bucket = word[i];
                ProfanityNode tempNode = node.children.Find(tn => tn.ch.Equals(bucket));

                if (tempNode == null)
                {
                    if (i == word.Length - 1)
                    {
                        ProfanityNode terminatorNode = new ProfanityNode(bucket);
                        terminatorNode.terminator = true;

                        tempNode = terminatorNode;
                        node.children.Add(tempNode);
                    }
                    else
                    {
                        tempNode = new ProfanityNode(bucket);
                        node.children.Add(tempNode);
                    }
                }
                else
                {
                    if (i == word.Length - 1)
                    {
                        tempNode.terminator = true;
                    }
                }

                node = tempNode;
            }
        }
    }

    public string Censor(string chatMsg)
    {
        if (!m_filterOn || !m_validDictionaries)
        {
            return chatMsg;
        }

        m_stopPointsStart.Clear();
        m_stopPointsEnd.Clear();
        m_originalChatMsg = chatMsg;

        // Matching runs on a lowercased copy; the recorded index ranges are then masked in the
        // original message.
        string currentChatMessage = chatMsg.ToLower();

        SearchForProfanity(ref currentChatMessage); // This method populates the m_stopPoint arrays

        return ObfuscateOriginalChatMessage('\0');
    }

    private void SearchForProfanity(ref string currentChatMessage)
    {
        // Starting a search at every index lets matches that begin anywhere, including overlapping
        // ones, all be recorded.
        for (int letterIndex = 0; letterIndex < currentChatMessage.Length; letterIndex++)
        {
            SimpleSearch(ref currentChatMessage, letterIndex, letterIndex, false, m_rootNode, 0);
        }
    }

    // Records the start index/end index of matches in m_stopPointsStart/End
    private void SimpleSearch(ref string chatMessage, int letterIndex, int startingLetterIndex, bool inWord, ProfanityNode runningNode, int zeroes)
    {
        // Each call consumes the character at letterIndex with runningNode as the current trie
        // position. The recursion branches once per candidate next node, and a path ends at the
        // message end or when no candidate is found.
        if (letterIndex >= chatMessage.Length)
        {
            return;
        }

        char letter = chatMessage[letterIndex];

        List<ProfanityNode> newListOfActiveNodes = new List<ProfanityNode>();

        // Adds alternative nodes from start node to active node list
        if (!inWord)
        {
            // Dictionary entries that begin with a space can match at the very start of the
            // message, as if a space preceded it.
            ProfanityNode spaceNode = m_rootNode.children.Find(n => n.ch.Equals(' '));
            if (spaceNode != null && letterIndex == 0)
            {
                // This checks for a space before an expression
                SimpleSearch(ref chatMessage, 0, 0, true, spaceNode, zeroes);
            }

            // This checks for alternatives
            List<ProfanityAlternative> alternatives = m_alternatives.FindAll(a => a.key.Equals(letter));

            foreach (ProfanityAlternative alt in alternatives)
            {
                ProfanityNode node = runningNode.children.Find(n => n.ch.Equals(alt.alt));

                if (node != null)
                {
                    newListOfActiveNodes.Add(node);
                }
            }
        }

        // Add nodes from running node's children (letter siblings)
        ProfanityNode nextNode = runningNode.children.Find(n => n.ch.Equals(letter));

        // A '*' stands for any child letter. Because zeroes is carried down the path, at most two
        // stars per match can act as wildcards; for example, with "abc" listed, "a*c" is matched.
        if (letter == '*' && zeroes < 2)
        {
            zeroes++;
            foreach (ProfanityNode childNode in runningNode.children)
            {
                newListOfActiveNodes.Add(childNode);
            }
        }

        // Inside a word, a skip character advances the index without moving in the trie or
        // changing the start. With '.' as a skip character, "a.b.c" matches "abc" over indexes 0
        // to 4.
        if (m_skipChars.Contains(letter) && inWord != false)
        {
            SimpleSearch(ref chatMessage, letterIndex + 1, startingLetterIndex, inWord, runningNode, zeroes);
        }
        else if (nextNode == null && inWord != false)
        {
            if (letterIndex > 0)
            {
                // When a letter repeats the previous one and has no matching child, the search
                // stays on the same node. A match is recorded if that node ends a word, so "ab"
                // listed and "abb" typed gives ranges 0..1 and 0..2.
                if (letter == chatMessage[letterIndex - 1])
                {
                    // don't skip swear like 'pippio'
                    if (runningNode.terminator)
                    {
                        m_stopPointsStart.Add(startingLetterIndex);
                        m_stopPointsEnd.Add(letterIndex);
                    }

                    SimpleSearch(ref chatMessage, letterIndex + 1, startingLetterIndex, inWord, runningNode, zeroes);
                }
                else
                {
                    // Otherwise a mid-word letter may still continue the match through its
                    // alternatives.
                    List<ProfanityAlternative> alternatives = m_alternatives.FindAll(a => a.key.Equals(letter));
                    
                    foreach (ProfanityAlternative alt in alternatives)
                    {
                        ProfanityAlternative newAlt = alt;
                        nextNode = runningNode.children.Find(n => n.ch.Equals(newAlt.alt));
                        if (nextNode != null)
                        {
                            newListOfActiveNodes.Add(nextNode);
                        }
                    }
                }
            }
        }
        else if (nextNode != null)
        {
            newListOfActiveNodes.Add(nextNode);

            // A repeated letter that also matches a child is followed both ways: it is recorded
            // and continues on the same node, in addition to the child path added above.
            if (letterIndex > 0 && letter == chatMessage[letterIndex - 1] && runningNode.terminator)
            {
                m_stopPointsStart.Add(startingLetterIndex);
                m_stopPointsEnd.Add(letterIndex);

                SimpleSearch(ref chatMessage, letterIndex + 1, startingLetterIndex, inWord, runningNode, zeroes);
            }
        }

        foreach (ProfanityNode tempNode in newListOfActiveNodes)
        {
            // The first active node starts the word, so the start index is set only once. A space
            // node starts after the space, so the space itself is not masked.
            if (!inWord)
            {
                inWord = true;

                // only save offsets for non-space chars
                if (tempNode.ch != ' ')
                {
                    startingLetterIndex = letterIndex;
                }
                else
                {
                    startingLetterIndex = letterIndex + 1;
                }
            }

            // Reaching a terminator records the inclusive range from the word start to the current
            // letter.
            if (tempNode.terminator)
            {
                m_stopPointsStart.Add(startingLetterIndex);
                m_stopPointsEnd.Add(letterIndex);
            }
            
            SimpleSearch(ref chatMessage, letterIndex + 1, startingLetterIndex, inWord, tempNode, zeroes);
        }
    }

    /// <summary>
    /// Each recorded range is removed and replaced by a run of the same length, so indexes of later
    /// ranges stay valid, and overlapping or duplicate ranges simply mask again. Passing '\0'
    /// selects the default tilde mask.
    /// </summary>
    private string ObfuscateOriginalChatMessage(char character)
    {
        string chatMessage = m_originalChatMsg;

        for (int i = 0; i < m_stopPointsStart.Count; i++)
        {
            int length = m_stopPointsEnd[i] - m_stopPointsStart[i] + 1;

            // Clamps the length so it never exceeds the length of the message.
            if (length > m_originalChatMsg.Length)
            {
                length = m_originalChatMsg.Length;
            }

            if (length > 0)
            {
                chatMessage = chatMessage.Remove(m_stopPointsStart[i], length);

                string replaceString;

                if (character == '\0')
                {
                    replaceString = new string('~', length);
                }
                else
                {
                    replaceString = new string(character, length);
                }

                chatMessage = chatMessage.Insert(m_stopPointsStart[i], replaceString);
            }
        }

        if (character == '\0')
        {
            chatMessage = chatMessage.Replace("‑", string.Empty);
        }

        return chatMessage;
    }
}
