/*
 * Checks the path example components placed in level 1: the generator that moves an object around
 * a closed loop through its waypoints, the follower's motion and end-of-path modes, the placer's
 * spaced copies and the positions of the camera event triggers.
 */
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PathTests : GameTest
{
    [Fact]
    public void GeneratedLoopCarriesItsObjectThroughTheWaypointsAndNoneStays()
    {
        Run("load 1");
        GeneratePathExample generator = Object.FindObjectOfType<GeneratePathExample>();
        // Rebuilds the same closed loop as the generator, to compare its object's position at a
        // known distance.
        VertexPath loop = new VertexPath(new BezierPath(generator.waypoints, true, PathSpace.xyz), 0.3f, 0);
        Run("wait 1");
        Assert.True(loop.GetPointAtDistance(8) == generator.transform.position);
        Assert.True(loop.GetPointAtDistance(loop.length) == generator.waypoints[0].position);
        Assert.InRange(loop.length, 80, 120);

        // A generator with an empty waypoint array leaves its object at the origin.
        GeneratePathExample idle = new GameObject("Idle").AddComponent<GeneratePathExample>();
        idle.waypoints = new Transform[0];
        Run("wait 1");
        Assert.True(idle.transform.position == Vector3.zero);
    }

    [Fact]
    public void FollowerLoopsReversesOrStopsAndKeepsItsPlaceWhenThePathMoves()
    {
        Run("load 1");
        PathFollower follower = Object.FindObjectOfType<PathFollower>();
        Run("wait 2");
        // After 2 s the follower is at z 10, so it moves 5 units per second.
        Assert.Equal(10f, follower.transform.position.z, 2);

        follower.pathCreator.bezierPath = new BezierPath(new[] { new Vector3(2, 0, -20), new Vector3(2, 0, 50), new Vector3(2, 0, 120) });
        EngineHost.Step();
        // On the replaced path it keeps its distance and one step adds 5/60, so a step is 1/60 s.
        Assert.True(new Vector3(2, 0, 10 + 5 / 60f) == follower.transform.position);

        follower.speed = 60;
        Run("wait 2");
        // At speed 60 for 2 s the distance is 10.083 + 120 = 130.083 + 20 ≈ 150.08 on the 140-long
        // path; looping gives 10.08, which is z -9.92. Reverse turns 151.08 into 280 − 151.08 =
        // 128.92, z 108.92, and Stop clamps to the end at z 120.
        Assert.Equal(-9.92f, follower.transform.position.z, 1);
        follower.endOfPathInstruction = EndOfPathInstruction.Reverse;
        EngineHost.Step();
        Assert.Equal(108.92f, follower.transform.position.z, 1);
        Assert.True(follower.transform.rotation * Vector3.forward == Vector3.forward);
        follower.endOfPathInstruction = EndOfPathInstruction.Stop;
        EngineHost.Step();
        Assert.Equal(120f, follower.transform.position.z, 3);
    }

    [Fact]
    public void PlacerPutsACopyEverySpacingButNoneAtTheEnd()
    {
        Run("load 1");
        PathPlacer placer = Object.FindObjectOfType<PathPlacer>();
        Transform holder = placer.holder.transform;
        // Ten copies sit at z 0 to 90 every 10 units, with none at the far end.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 10f * i), Enumerable.Range(0, holder.childCount).Select(i => System.MathF.Round(holder.GetChild(i).position.z, 3)));

        placer.pathCreator.bezierPath = new BezierPath(new[] { Vector3.zero, new Vector3(0, 0, 10) });
        placer.spacing = 3;
        placer.TriggerUpdate();
        // A 10-long path with spacing 3 gives copies at 0, 3, 6 and 9; spacing 0 still yields a
        // bounded count of 100 or 101.
        Assert.Equal(new[] { 0f, 3, 6, 9 }, Enumerable.Range(0, holder.childCount).Select(i => System.MathF.Round(holder.GetChild(i).position.z, 3)));
        placer.spacing = 0;
        placer.TriggerUpdate();
        Assert.InRange(holder.childCount, 100, 101);
    }

    [Fact]
    public void PathEventsStandAtTheirDistancesWithTheirAngles()
    {
        Run("load 1");
        Transform events = GameObject.Find("Path Events").transform;
        // The three events stand at z 25, 55 and 85 with the Side, Top and Win angles in that
        // order.
        Assert.Equal(new[] { 25f, 55, 85 }, Enumerable.Range(0, 3).Select(i => System.MathF.Round(events.GetChild(i).position.z, 3)));
        Assert.Equal(new[] { CameraController.CameraAngle.Side, CameraController.CameraAngle.Top, CameraController.CameraAngle.Win },
            Enumerable.Range(0, 3).Select(i => events.GetChild(i).GetComponent<EventTrigger>().cameraAngle));
    }
}
