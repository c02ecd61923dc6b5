using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts and ends with an empty engine: the stand-in's state is global, as Unity's is.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest() { Engine.Reset(); }

    public virtual void Dispose() { Engine.Reset(); }

    protected static void Frames(int count, float dt = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(dt);
    }
}
