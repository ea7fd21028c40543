/// <summary>
/// The sound effects; each name is the clip's name in the sounds bundle.
/// </summary>
public enum SoundName
{
    effect_button,
}
