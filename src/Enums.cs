/// <summary>
/// Stages of a run, shared by the fly scene and the cave.
/// </summary>
public enum GameState
{
    Initializing,
    Loaded,
    Started,
    Crashing,
    Ended
}

/// <summary>
/// The heroes HeroChanger switches between.
/// </summary>
public enum HeroType
{
    JetPack,
    Copter,
    Zeppelin
}

/// <summary>
/// What MobAnimator tells its listeners is cast or how the hero moves; None stands for walking.
/// </summary>
public enum SpellKind
{
    None,
    JetPack,
    Flying
}

/// <summary>
/// Kinds of sound, each played on its own AudioSource by AudioSources.
/// </summary>
public enum AudioSourceType
{
    Coin
}
