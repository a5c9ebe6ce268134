/*
 * End-to-end checks of each level's play. Each test starts the game or a level through World,
 * steps time with scripted waits, clicks, keys and sent messages, then reads positions, component
 * states and HUD text. Positions are only compared after known waits, so the numeric windows
 * encode speeds. For example, 5 units in 0.5 s means 10 units per second sideways, and pickups
 * fall 2 units per second. The helpers find everything by scene path, so renaming a hierarchy node
 * breaks them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// This is a property rather than a cached field, so each use looks the ship up again in
    /// whichever scene is currently loaded.
    /// </summary>
    static Transform Ship => World.Find("ship").transform;

    /// <summary>
    /// Only item0 to item9 are probed. Missing slots become null through ?. and are dropped, so a
    /// smaller pool gives a shorter array and a larger one is cut at ten.
    /// </summary>
    static GameObject[] Items(string pool) => Enumerable.Range(0, 10).Select(i => World.Find(pool).transform.Find("item" + i)?.gameObject).Where(g => g != null).ToArray();

    /// <summary>
    /// Only objects in Engine.Roots are searched, and inactive pooled bullets are skipped. Bullets
    /// parented under enemy containers are counted elsewhere with GetComponentsInChildren instead.
    /// </summary>
    static Bullet[] FlyingBullets() => Engine.Roots.Select(r => r.GetComponent<Bullet>()).Where(b => b != null && b.gameObject.activeSelf).ToArray();

    [Fact]
    public void MenuMusicCrossfadesIntoLevelMusic()
    {
        World.Start();
        World.Run("wait 7");
        AudioSource menu = World.Get<AudioSource>("menu_music");
        Assert.True(menu.isPlaying);
        World.ToLevel("cor");
        AudioSource level = World.Get<AudioSource>("music");
        // Level music starts silent. One second after play it sits near 0.3, half of its 0.6
        // target, while menu music has dropped from 0.8 to about 0.4. Both therefore change
        // linearly over about two seconds.
        Assert.Equal(0, level.volume);
        World.Run("click HUD/factoid/play_bot", "wait 1");
        Assert.InRange(level.volume, 0.25f, 0.35f);
        Assert.InRange(menu.volume, 0.35f, 0.45f);
        World.Run("wait 1.1");
        Assert.Equal(0.6f, level.volume);
        Assert.True(menu == null);
        Assert.False(menu.isPlaying);
    }

    [Fact]
    public void MusculusIntroFreezesTimeUntilBegin()
    {
        World.Start();
        World.ToLevel("musculus");
        // Loading the level leaves time at scale 0 behind the factoid panel, and the battery bar
        // stays fully transparent until play begins.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("MUSCLES NEED A LOT OF ENERGY TO MOVE.", World.Text("HUD/factoid/description"));
        Assert.Equal(0, World.Get<Image>("HUD/battery/bar").color.a);
        World.Run("click HUD/factoid/play_bot", "wait 0.1");
        Assert.Equal("Mission", World.Text("HUD/begin/title"));
        Assert.Equal("Enemy ship", World.Text("HUD/begin/enenmy - ship/Text"));
        Assert.Equal(0, Time.timeScale);
        // Once Begin is pressed time runs, but the ship collider stays off until somewhere between
        // 1.9 and 2.1 s. The battery bar reaches full alpha by about 2.6 s.
        World.Run("click HUD/begin/play_bot", "wait 1.9");
        Assert.Equal(1, Time.timeScale);
        Assert.False(World.Get<Collider>("ship").enabled);
        World.Run("wait 0.2");
        Assert.True(World.Get<Collider>("ship").enabled);
        World.Run("wait 0.5");
        Assert.Equal(1, World.Get<Image>("HUD/battery/bar").color.a);
    }

    [Fact]
    public void CorIntroShowsNameAndShipThenCameraFollows()
    {
        World.Start();
        World.ToLevel("cor");
        World.Run("click HUD/factoid/play_bot", "wait 1.1");
        // The cor intro is staged. By 1.1 s the level name shows and the ship is hidden. By 2.1 s
        // the ship is active while the camera is not yet following. By 3.4 s CameraFollow is on
        // and the camera's animation components are switched off.
        Assert.True(World.Find("HUD/name").activeSelf);
        Assert.False(World.Find("ship").activeSelf);
        World.Run("wait 1");
        CameraFollow follow = World.Get<CameraFollow>("Main Camera");
        Assert.True(World.Find("ship").activeSelf);
        Assert.False(follow.enabled);
        World.Run("wait 1.3");
        Assert.True(follow.enabled);
        Assert.False(World.Get<CameraAnimation>("Main Camera").enabled);
        Assert.False(World.Get<Animator>("Main Camera").enabled);
    }

    [Fact]
    public void JoystickMovesShipWithinView()
    {
        World.Play("musculus");
        float x = Ship.position.x;
        // Joystick axes run from 0 to 1 with 0.5 as neutral, so 0,0.5 is full left. In 0.5 s the
        // ship moves about 5 units, the animator gets side 1 and forward 0, and the turbine volume
        // reads 0.5.
        World.Run("send ship OnValueChanged 0,0.5", "wait 0.5");
        Assert.InRange(Ship.position.x, x - 5.5f, x - 4.5f);
        Animator animator = World.Get<Animator>("ship/ship_02");
        Assert.Equal(1, animator.GetFloat("side"));
        Assert.Equal(0, animator.GetFloat("forward"));
        Assert.Equal(0.5f, World.Get<AudioSource>("sounds/turbine").volume);
        World.Run("wait 5");
        // Holding left for five more seconds must not carry the ship out of view: it ends within
        // 5% of the left viewport edge.
        Assert.InRange(Camera.main.WorldToViewportPoint(Ship.position).x, 0, 0.05f);
        // Going back to neutral and toggling fx off silences the turbine. The propulsor lifetime
        // multiplier is expected at 0.75 after 0.1 s.
        World.Run("send ship OnValueChanged 0.5,0", "click HUD/settings/fx", "wait 0.1");
        Assert.Equal(0.75f, World.Get<ParticleSystem>("ship/propulsor1").main.startLifetimeMultiplier);
        Assert.Equal(0, World.Get<AudioSource>("sounds/turbine").volume);
    }

    [Fact]
    public void AsteroidShipTurnsThrustsBrakesAndCameraFollows()
    {
        World.Play("cor");
        // Cor steers with rotate-and-thrust arrows instead of the joystick. A 0.1 s press of left
        // gives a z angle between 300 and 330, which is 30 to 60 degrees below zero.
        World.Run("send ship ArrowPressed left", "wait 0.1");
        Assert.InRange(Ship.localEulerAngles.z, 300, 330);
        // Half a second of thrust reaches 4 to 6 units per second and sets propulsor2's start
        // speed to 3. After release the body must slow below 0.5 within 2 s, and the particle
        // speed returns to 0.
        World.Run("send ship ArrowReleased left", "send ship ArrowPressed up", "wait 0.5");
        Rigidbody body = World.Get<Rigidbody>("ship");
        Assert.InRange(body.velocity.magnitude, 4, 6);
        Assert.Equal(3, World.Get<ParticleSystem>("ship/propulsor2").main.startSpeed.constant);
        World.Run("send ship ArrowReleased up", "wait 2");
        Assert.True(body.velocity.magnitude < 0.5f);
        Assert.Equal(0, World.Get<ParticleSystem>("ship/propulsor2").main.startSpeed.constant);
        // Once the ship has slowed, the camera's x and y must equal the ship's to three decimals.
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(Ship.position.x, camera.x, 3);
        Assert.Equal(Ship.position.y, camera.y, 3);
    }

    [Fact]
    public void SpaceFiresAtOnceThenEveryRecoilWhileHeld()
    {
        World.Play("musculus");
        // Space fires at once: one shot is a pair of bullets, plus the muzzle effect item0. A
        // second pair exists 0.3 s later, so the repeat interval is under 0.35 s. The first bullet
        // has climbed over 5 units in that time, more than about 16 units per second.
        World.Run("key Space down", "wait 0.05");
        Assert.Equal(2, FlyingBullets().Length);
        Assert.True(World.Find("ship/weapon1/effects/item0").activeSelf);
        float y = FlyingBullets()[0].transform.position.y;
        World.Run("wait 0.3");
        Assert.Equal(4, FlyingBullets().Length);
        Assert.True(FlyingBullets()[0].transform.position.y > y + 5);
        // After release, 2.5 s lets every bullet leave and be deactivated. The HUD shoot button
        // then fires the same single pair as the key.
        World.Run("key Space up", "wait 2.5");
        Assert.Empty(FlyingBullets());
        World.Run("send HUD OnShootDown", "wait 0.05", "send HUD OnShootUp");
        Assert.Equal(2, FlyingBullets().Length);
    }

    [Fact]
    public void GalagaHordesComeFireAndFallWhenShot()
    {
        World.Play("musculus");
        World.Run("key Space down");
        // Fire is held until the first kill, which must come within 20 s. By then at least three
        // ships must have been spawned.
        Assert.True(World.Until(() => GameManager.instance.kills > 0, 20));
        Assert.True(GameManager.instance.ships >= 3);
        // A hit ship shows its explosion child with its collider off. Within 1.1 s it returns to
        // the pool with the collider back on and the explosion hidden, ready for reuse.
        GameObject shot = Items("enemies/ships").First(s => s.transform.Find("explotion").gameObject.activeSelf);
        Assert.False(shot.GetComponent<Collider>().enabled);
        Assert.True(World.Until(() => !shot.activeSelf, 1.1f));
        Assert.True(shot.GetComponent<Collider>().enabled);
        Assert.False(shot.transform.Find("explotion").gameObject.activeSelf);
        // Enemy bullets live under the ships container, which is why they are found with
        // GetComponentsInChildren rather than FlyingBullets.
        Assert.True(World.Until(() => World.Find("enemies/ships").transform.GetComponentsInChildren<Bullet>().Length > 0, 12));
    }

    [Fact]
    public void GalagaBombDriftsToCentreAndDamagesTissueAtEdge()
    {
        GameUI ui = World.Play("musculus");
        // The ship is steered right for one second and then released before the bomb is watched,
        // the same set-up as the bomb reuse regression.
        World.Run("send ship OnValueChanged 1,0.5", "wait 1", "send ship OnValueChanged 0.5,0.5");
        Transform bomb = World.Find("enemies/bombs/item0").transform;
        Assert.True(World.Until(() => bomb.gameObject.activeSelf, 10));
        Vector3 start = bomb.position;
        World.Run("wait 1");
        // In one second a bomb drops 3 units (±0.1) and moves closer to x = 0. Reaching the tissue
        // costs 10, taking it from 70 to 60. The battery bar shows 0.6, so its fill is energy
        // divided by 100.
        Assert.True(Mathf.Abs(bomb.position.x) < Mathf.Abs(start.x));
        Assert.InRange(bomb.position.y, start.y - 3.1f, start.y - 2.9f);
        Assert.True(World.Until(() => ui.ScenaryEnergy < 70, 20));
        Assert.Equal(60, ui.ScenaryEnergy, 3);
        Assert.Equal(0.6f, World.Get<Image>("HUD/battery/bar").fillAmount, 3);
        Assert.True(World.Find("enemies/bombs/item0/damageExplotion").activeSelf);
    }

    [Fact]
    public void GalagaPickupsAndFloorScrollDownAndLoop()
    {
        World.Play("musculus");
        // Pickups fall 2 units per second, and one that passes below the view is deactivated there
        // with viewport y under 0. The floor scrolls down and jumps back up, which a rising y
        // within 11 s detects, and it is never below -20.
        World.Run("send ship OnValueChanged 0,0.5", "wait 2", "send ship OnValueChanged 0.5,0.5");
        Assert.True(World.Until(() => Items("powerups/foods").Concat(Items("powerups/waters")).Any(i => i.activeSelf), 5));
        GameObject item = Items("powerups/foods").Concat(Items("powerups/waters")).First(i => i.activeSelf);
        float y = item.transform.position.y;
        World.Run("wait 1");
        Assert.InRange(item.transform.position.y, y - 2.1f, y - 1.9f);
        Assert.True(World.Until(() => !item.activeSelf, 20));
        Assert.True(Camera.main.WorldToViewportPoint(item.transform.position).y < 0);
        Transform floor = World.Find("floor").transform;
        float floorY = floor.position.y;
        World.Run("wait 1");
        Assert.True(World.Until(() => floor.position.y > floorY, 11));
        Assert.True(floor.position.y >= -20);
    }

    [Fact]
    public void AsteroidsFallSpinAndBreakWhenShot()
    {
        World.Play("cor");
        GameObject rock = World.Find("enemies/asteroids/item0");
        Assert.True(World.Until(() => rock.activeSelf, 5));
        // A rock shows one of several model variants. The active one is sampled to check that it
        // spins while the root falls.
        Transform model = rock.GetComponent<Rock>().rocks.First(r => r.activeSelf).transform;
        Quaternion turn = model.rotation;
        float y = rock.transform.position.y;
        World.Run("wait 0.2");
        Assert.True(rock.transform.position.y < y);
        Assert.NotEqual(turn, model.rotation);
        // Placing the rock 8 units above the ship puts it in the line of fire, so held Space hits
        // it within a second. The rock then disables its collider, shows explo, and is deactivated
        // within 1.1 s.
        rock.transform.position = Ship.position + new Vector3(0, 8, 0);
        World.Run("key Space down");
        Assert.True(World.Until(() => rock.GetComponent<Rock>().explo.activeSelf, 1));
        Assert.False(rock.GetComponent<Collider>().enabled);
        Assert.True(World.Until(() => !rock.activeSelf, 1.1f));
    }

    [Fact]
    public void AsteroidLevelBombsHomeOnCoreShipsKeepFormationAndPickupsDrift()
    {
        GameUI ui = World.Play("cor");
        GameObject ship = World.Find("enemies/ships/item0");
        Assert.True(World.Until(() => ship.activeSelf, 10));
        // Cor formation ships tilt by ±30 degrees, which eulerAngles reports as 30 or 330.
        Assert.Contains(Mathf.Round(ship.transform.eulerAngles.z), new[] { 30f, 330f });
        Transform bomb = World.Find("enemies/bombs/item0").transform;
        float distance = bomb.position.magnitude;
        World.Run("wait 1");
        // Bombs home on the origin: their distance falls by more than 2.5 units in a second, and
        // the tissue hit happens within 7.2 units of it.
        Assert.True(bomb.position.magnitude < distance - 2.5f);
        Assert.True(World.Until(() => ui.ScenaryEnergy < 70, 20));
        Assert.True(bomb.position.magnitude < 7.2f);
        // An idle weapon keeps four bullet children, as the hold-fire rule shows, so fewer than
        // four means the ship has fired.
        Assert.True(World.Until(() => World.Find("enemies/ships/item0/Renderer/weapon").transform.GetComponentsInChildren<EnemyBullet>().Length < 4, 5));
        GameObject food = World.Find("powerups/foods/item0");
        Assert.True(GameManager.instance.prises >= 2);
        Vector3 at = food.transform.position;
        World.Run("wait 1");
        // Cor pickups drift diagonally at one unit per second on each axis.
        Assert.Equal(at.x + 1, food.transform.position.x, 1);
        Assert.Equal(at.y + 1, food.transform.position.y, 1);
        // The EnemiesManager component is removed before the final check. The check then waits up
        // to 90 s for ship item0 to be deactivated.
        Object.Destroy(World.Get<EnemiesManager>("enemies"));
        Assert.True(World.Until(() => !ship.activeSelf, 90));
    }

    [Fact]
    public void OpticusEnemiesOrbitFireAndFallWhenShot()
    {
        World.Play("opticus");
        // Opticus enemies circle the eye. One that is active with its collider on is picked, and
        // it must lie 15 to 25 units from the origin.
        Assert.True(World.Until(() => Items("eye/ships").Any(s => s.GetComponent<Collider>().enabled && s.activeSelf), 10));
        GameObject enemy = Items("eye/ships").First(s => s.GetComponent<Collider>().enabled && s.activeSelf);
        Assert.InRange(enemy.transform.position.magnitude, 15, 25);
        World.Run("wait 3.1");
        Assert.True(World.Find("eye/ships").transform.GetComponentsInChildren<Bullet>().Length > 0);
        // Each pass fires one pair and moves the first flying bullet onto the enemy. After two
        // passes there must be exactly one kill and the enemy's explosion must show.
        for (int shot = 0; shot < 2; shot++)
        {
            World.Run("send HUD OnShootDown", "wait 0.05", "send HUD OnShootUp");
            FlyingBullets()[0].transform.position = enemy.transform.position;
            World.Run("wait 0.05");
        }
        Assert.Equal(1, GameManager.instance.kills);
        Assert.True(enemy.GetComponent<OpticusEnemy>().explotion.activeSelf);
    }

    [Fact]
    public void OpticusBombsHomeOnRetinaAndPickupsOrbit()
    {
        GameUI ui = World.Play("opticus");
        // Tissue damage within 30 s shows that bombs reach the retina. Pickups keep a radius
        // between 24.9 and 50 for the whole second, so they circle rather than fall, and each
        // carries an active avatar child.
        Assert.True(World.Until(() => ui.ScenaryEnergy < 70, 30));
        GameObject item = Items("powerups/foods").Concat(Items("powerups/waters")).First(i => i.activeSelf);
        Assert.InRange(item.transform.position.magnitude, 24.9f, 50);
        World.Run("wait 1");
        Assert.InRange(item.transform.position.magnitude, 24.9f, 50);
        Assert.True(World.Find("powerups").transform.Find(item.transform.parent.name + "/" + item.name + "/avatar").gameObject.activeSelf);
    }

    [Fact]
    public void RetinaShocksTheShip()
    {
        GameUI ui = World.Play("opticus");
        // With a joystick y of 0 the ship moves down onto the retina. Contact switches on the
        // electricity effect and costs at least 5 energy, and 2.1 s of moving up turns it off.
        World.Run("send ship OnValueChanged 0.5,0");
        Assert.True(World.Until(() => World.Find("ship/electricity").activeSelf, 4));
        Assert.True(ui.ShipEnergy <= 95);
        World.Run("send ship OnValueChanged 0.5,1", "wait 2.1");
        Assert.False(World.Find("ship/electricity").activeSelf);
    }
}
