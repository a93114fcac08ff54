/*
 * Checks three kinds of timed removal: destroying a scene object and leaving an explosion effect,
 * removing a particle system when it ends, and returning a pooled object to its pool. Game time is
 * stepped in chunks that fall just before and just after each deadline.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class LifetimeTests
{
    [Fact]
    public void ObjectsLeaveAfterTheirTime()
    {
        DestroyAfter timed = null;
        GameObject sparks = null, pooled = null;
        TestScene.Run(() =>
        {
            GameObject boom = new GameObject("Boom");
            TestScene.Prefab(boom, "Boom");
            timed = TestScene.Add<DestroyAfter>("Timed");
            timed.DestroyAfterSeconds = 1;
            timed.ExplosionEffectWhenDestroyed = boom;
            sparks = TestScene.Add<ParticleSystem>("Sparks").gameObject;
            sparks.GetComponent<ParticleSystem>().duration = 0.5f;
            sparks.AddComponent<AutoDestroyParticles>();
            TestScene.Add<SpawnPool>("Enemy").poolName = "Enemy";
            TestScene.Add<SpawnPool>("Explosions").poolName = "Explosions";
            pooled = new GameObject("Mine");
            PoolDestroyAfter after = pooled.AddComponent<PoolDestroyAfter>();
            after.PoolMainObject = pooled.transform;
            after.Seconds = 2;
            after.ExplosionEffectWhenDestroyed = boom;
            TestScene.Prefab(pooled, "Mine");
        });
        int destroyedEvents = 0;
        timed.OnDestroyEvent.AddListener(() => destroyedEvents++);
        Transform mine = PoolManager.Pools["Enemy"].Spawn(pooled, Vector3.zero, Quaternion.identity);
        // At 0.6 s the 0.5 s particle system is gone but the 1 s DestroyAfter is not; by 1.1 s it
        // is destroyed, has raised its event once and has left a Boom clone.
        TestScene.Seconds(0.6f);
        Assert.True(sparks == null);
        Assert.True(timed != null);
        Assert.Equal(0, destroyedEvents);
        TestScene.Seconds(0.5f);
        Assert.True(timed == null);
        Assert.Equal(1, destroyedEvents);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Boom(Clone)");
        Assert.True(mine.gameObject.activeSelf);
        TestScene.Seconds(1);
        // The 2 s mine goes inactive by 2.1 s instead of being destroyed, and its explosion is
        // spawned into the Explosions pool.
        Assert.False(mine.gameObject.activeSelf);
        Assert.Equal(1, PoolManager.Pools["Explosions"].transform.childCount);

        // Respawning hands back the same Transform. Despawning it after 1 s and spawning again
        // restarts the 2 s timer, so it is still active 1.5 s later and inactive by 2.1 s.
        Assert.Same(mine, PoolManager.Pools["Enemy"].Spawn(pooled, Vector3.zero, Quaternion.identity));
        TestScene.Seconds(1);
        PoolManager.Pools["Enemy"].Despawn(mine);
        PoolManager.Pools["Enemy"].Spawn(pooled, Vector3.zero, Quaternion.identity);
        TestScene.Seconds(1.5f);
        Assert.True(mine.gameObject.activeSelf);
        TestScene.Seconds(0.6f);
        Assert.False(mine.gameObject.activeSelf);
    }

    [Fact]
    public void AnObjectNotFromThePoolIsDestroyed()
    {
        PoolDestroyAfter loose = null;
        TestScene.Run(() =>
        {
            TestScene.Add<SpawnPool>("Enemy").poolName = "Enemy";
            loose = TestScene.Add<PoolDestroyAfter>("Loose");
            loose.PoolMainObject = loose.transform;
        });
        // An object that did not come from the pool is destroyed instead of despawned.
        loose.DestroyObject();
        TestScene.Frames(1);
        Assert.True(loose == null);
    }
}
