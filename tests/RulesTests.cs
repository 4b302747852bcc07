using System;
using UnityEngine;
using Xunit;

/// <summary>The game's own rules, called directly on its classes.</summary>
public class RulesTests
{
    [Fact]
    public void RanadomHankeiKeepsTheDistanceAndStaysInsideTheBounds()
    {
        UnityEngine.Random.InitState(7);
        Manager ma = new GameObject("Manager").AddComponent<Manager>();
        for (int i = 0; i < 50; i++)
        {
            Vector2 p = ma.RanadomHankei(new Vector2(0, 0), 1f, -0.5f, 2f, -2f, 2f);
            Assert.Equal(1f, (p - new Vector2(0, 0)).magnitude, 3);
            Assert.True(p.x > -0.5f && p.x < 2f);
        }
        // No point of that circle lies inside: the centre is kept.
        Assert.Equal(new Vector2(5, 5), ma.RanadomHankei(new Vector2(5, 5), 1f, 0f, 0.1f, 0f, 0.1f));
        Assert.Throws<Exception>(() => ma.RanadomHankei(Vector2.zero, 1f, 1f, 0f, 0f, 1f));
    }
}
