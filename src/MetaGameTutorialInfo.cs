/*
 * Serializable pair holding the tutorial-qualification flag and an InitialTutorialStep value.
 */
using System;

[Serializable]
public struct MetaGameTutorialInfo
{
    public bool qualifiedForTutorialInfo;
    public InitialTutorialStep _initialTutorialStep;
}
