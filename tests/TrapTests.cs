/*
 * Drives trap components through their trigger-and-timer states. Build makes each trap on an
 * inactive object, sets any public time, staticTime and restoreTime fields to 1 s, runs the test's
 * setup, then activates it so the component starts with its final fields.
 * TimedTrapsStepThroughTheirStatesAndBackToDefine samples each trap's type as a number every half
 * second; BobbitWormGrowsTowardWhatTouchedItAndPullsBack follows the worm's body and head as it
 * grows and pulls back, and what BallAttack spawns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
    /// <summary>A trap as the level holds it: fields set, then the object is active.</summary>
    static T Build<T>(Action<T> setUp, float x = 0) where T : Component
    {
        var g = new GameObject(typeof(T).Name);
        // Inactive first, so nothing starts before the fields are set.
        g.SetActive(false);
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<BoxCollider2D>();
        var trap = g.AddComponent<T>();
        foreach (var name in new[] { "time", "staticTime", "restoreTime" })
        {
            // GetField finds only public fields; ?. skips the names a trap lacks.
            typeof(T).GetField(name)?.SetValue(trap, 1f);
        }
        setUp(trap);
        g.SetActive(true);
        return trap;
    }

    static Transform Target(string name)
    {
        return new GameObject(name).transform;
    }

    [Fact]
    public void TimedTrapsStepThroughTheirStatesAndBackToDefine()
    {
        Host.Boot();
        var follow = Build<FollowingPlayer>(f => { });
        // The following enemy starts on target1 and should switch to target2 while its bait is
        // triggered.
        var followEnemy = Build<FollowEnemy>(f => { f.follow = follow; f.target1 = Target("Home"); f.target2 = Target("Bait"); });
        var traps = new List<TriggerEnemyBase>
        {
            Build<Bait>(t => t.baitInterfaceBase = followEnemy.transform),
            Build<HeadAttack>(t => t.headAttackInterfaceBase = Build<BobbitWorm>(w => w.target = Target("Head")).transform),
            Build<MoveLand>(t => { t.target = Target("Land"); t.targetPosition = new Vector3(0, 2, 0); }),
            Build<Prick>(t => { t.target = Target("Spike"); t.scale = new Vector3(1, 3, 1); }),
            Build<RotationLand>(t => { t.target = Target("Turn"); t.rotation = new Vector3(0, 0, 90); }),
            Build<SpatterParticle>(t => { t.target = new GameObject("Spatter"); t.target.SetActive(false); t.particle = t.gameObject.AddComponent<ParticleSystem>(); }),
            Build<TriggerMusic>(t => { t.gameObject.AddComponent<AudioSource>(); t.music = t.gameObject.AddComponent<AudioStatusBase>(); }),
        };
        var joint = Build<CutJoint>(t => t.target = t.gameObject.AddComponent<Joint2D>());
        var hint = Build<HintTrigger>(t => t.hintKey = "PlayerInputJHint");
        PlayerLoop.Step(0.02f);
        var player = new GameObject("Player").AddComponent<BoxCollider2D>();
        // Every trap, the joint and the hint included, is triggered by the same player collider.
        foreach (var trap in traps.Concat(new TriggerEnemyBase[] { joint, hint })) trap.SendMessage("OnTriggerEnter2D", player);

        var states = traps.Select(t => "").ToList();
        for (int i = 0; i < 8; i++)
        {
            // Samples at 0.25, 0.75, up to 3.75 s; with each phase 1 s long, every phase gets two
            // samples, as in "11223300".
            PlayerLoop.Run(i == 0 ? 0.25f : 0.5f);
            for (int k = 0; k < traps.Count; k++) states[k] += (int)traps[k].type;
            // At 1.25 s each trap sits in its triggered pose.
            if (i == 2)
            {
                Assert.Equal(follow.target, followEnemy.target2);
                Assert.Equal(new Vector3(0, 2, 0), ((MoveLand)traps[2]).target.localPosition);
                Assert.Equal(3, ((Prick)traps[3]).target.localScale.y, 3);
                Assert.Equal(90, ((RotationLand)traps[4]).target.localEulerAngles.z, 2);
                Assert.True(((SpatterParticle)traps[5]).target.activeSelf);
                Assert.True(((TriggerMusic)traps[6]).music.audioSource.isPlaying);
            }
        }
        // The bait starts from state 4, the others from 1; all end at 0.
        Assert.Equal(new[] { "44221100", "11223300", "11223300", "11223300", "11223300", "11223300", "11223300" }, states);
        Assert.Equal(follow.target, followEnemy.target1);
        Assert.Equal(Vector3.zero, ((MoveLand)traps[2]).target.position);
        Assert.Equal(1, ((Prick)traps[3]).target.localScale.y, 3);
        Assert.Equal(0, ((RotationLand)traps[4]).target.localEulerAngles.z % 360, 2);
        Assert.False(((SpatterParticle)traps[5]).target.activeSelf);
        // The joint is destroyed and its trap reports ATTACK.
        Assert.False(joint.target);
        Assert.Equal(TriggerEnemyType.ATTACK, joint.type);
        Assert.True(HintManager.Instance.IsHint("PlayerInputJHint"));
    }

    [Fact]
    public void BobbitWormGrowsTowardWhatTouchedItAndPullsBack()
    {
        Host.Boot();
        var worm = Build<BobbitWorm>(w =>
        {
            w.target = new GameObject("Head").transform;
            w.target.SetParent(w.transform);
            w.bodyKey = "Prefabs/Body";
            w.time = 0.25f;
            w.restoreTime = 0.25f;
        });
        var player = new GameObject("Player").AddComponent<BoxCollider2D>();
        player.transform.position = new Vector3(10, 0, 0);
        worm.SendMessage("OnTriggerEnter2D", player);
        PlayerLoop.Run(1.01f);
        Assert.Equal(4, worm.bodyList.Count);
        // With time and restoreTime at 0.25 s and the player at x = 10, one second grows four body
        // parts and moves the head to x = 2; leaving the trigger takes both back.
        Assert.Equal(2, worm.target.position.x, 3);
        worm.SendMessage("OnTriggerExit2D", player);
        PlayerLoop.Run(1.01f);
        Assert.Empty(worm.bodyList);
        Assert.Equal(0, worm.target.position.x, 3);

        var ball = Build<BallAttack>(b => { b.target = b.transform; b.path = "Prefabs/Water"; b.time = 0.5f; });
        PlayerLoop.Run(1.01f);
        // In just over a second at 0.5 s each, BallAttack makes two objects named Water.
        Assert.Equal(2, Host.CountNamed("Water"));
    }
}
