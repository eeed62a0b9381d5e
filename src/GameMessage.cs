/*
 * Serializable data holder pairing a headline with the text lines of one message.
 */
using JsonFx;
using UnityEngine;

[System.Serializable]
public class GameMessage
{
    public string Headline;
    public string[] MessageTextLines;
}
