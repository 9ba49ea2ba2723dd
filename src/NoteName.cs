/// <summary>
/// The twelve note names of an octave, C to B with the sharps.
/// </summary>
public enum NoteName
{
    C, CSharp, D, DSharp, E, F, FSharp, G, GSharp, A, ASharp, B
}
