/*
 * Pairs a note name with an octave and gives the pair value equality, so equal pairs match as
 * dictionary keys or set members.
 */
using System;
using UnityEngine;

/// <summary>
/// Lets Unity serialize both public fields, for example in the inspector.
/// </summary>
[Serializable]
public struct NoteInfo : IEquatable<NoteInfo>
{
    public NoteName Name;
    public int Octave;

    public NoteInfo(NoteName name, int octave)
    {
        Name = name;
        Octave = octave;
    }

    public override string ToString()
    {
        return $"{Name}{Octave}";
    }

    public bool Equals(NoteInfo other)
    {
        return Name == other.Name && Octave == other.Octave;
    }

    public override bool Equals(object obj)
    {
        if (obj is NoteInfo other)
        {
            return Equals(other);
        }
        return false;
    }

    /// <summary>
    /// Hashes the same two fields that Equals compares, keeping equal values on equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Name, Octave);
    }
}
