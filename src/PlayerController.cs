/*
 * Moves and animates a 2D player and keeps its per-level progress saved. Two sources feed a signed
 * speed value: joystick input in Update, and the public Walk, Jump, Sprint, Fall and Explore
 * calls. LateUpdate then decays that speed, writes it to the Rigidbody2D velocity and checks for
 * ground. Start restores saved state from EncryptionManager under a key built from
 * GetSaveStartKey() plus the level, and binds ChangeStatus and ChangeBgMusic to shared status
 * data. ChangeStatus handles death or respawn when PlayerStatus changes. Trigger contacts handle
 * enemies, checkpoints and the level end. OnDestroy recycles the fly friend, unbinds both handlers
 * and saves the position unless the level is over.
 */
using GallaTec;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Each LateUpdate runs a 0.05-radius OverlapCircle against whatIsGround at this point to set
    /// isGrounded.
    /// </summary>
    public Transform groundCheck; 
    public LayerMask whatIsGround; 
    public Joystick joystick;
    public SpriteRenderer sRenderer;

    /// <summary>
    /// Horizontal velocity is speed * maxSpeed * 0.015. With the default 6, a walk speed of 1 gives
    /// 0.09 and a sprint speed of 5 gives 0.45.
    /// </summary>
    public float maxSpeed = 6f; 
    public float jumpForce = 500f; 
    [HideInInspector] public bool lookingRight = true; 
    /// <summary>
    /// Compared against jumpNum in Jump. With 2, one extra jump is allowed in the air, and any
    /// collision resets the count.
    /// </summary>
    public int jumpMaxNum = 2;//最多能跳几下
    private int jumpNum = 0;//现在跳了几下

    private bool jumpOrWalk = true;//动作跳为false平时为true 不可以边跳边走
    
    /// <summary>
    /// Level number formatted with no decimals, for example 3.0 becomes "3". Start returns before
    /// assigning it on the start scene, so it stays empty there.
    /// </summary>
    private string level = "";
    private Rigidbody2D rb2d;//刚体
    private Animator anim; //动画
    private bool isGrounded; //是否在地面
    /// <summary>
    /// Signed horizontal speed: within [-1,1] while walking and ±sprintSpeed during a sprint. Its
    /// sign decides which way the sprite faces.
    /// </summary>
    private float speed;
    private bool isMove;
    /// <summary>
    /// Counts sprints used. It is reset to 0 on any collision enter and on every grounded frame in
    /// UpdatePosition.
    /// </summary>
    public float sprintNum;//能冲几下
    public float sprintNumMax = 2f;//冲刺量
    public float sprintSpeed = 5f;//冲刺速度值
    public float sprintTimeMax = 0.3f;//冲刺每次时长
    /// <summary>
    /// Accumulated in Update while isSprint is true; reaching sprintTimeMax ends the sprint.
    /// </summary>
    private float sprintTime;//冲刺时标记
    /// <summary>
    /// True while a sprint is in progress; Walk ignores same-direction input during that time.
    /// </summary>
    private bool isSprint;//是否能冲刺

    private AudioStatusBase audioManager;

    public Transform flyTarget;//mario下级的挂点
    /// <summary>
    /// Assigned only if friends were found when Start ran, so it can be null; OnDestroy, respawn
    /// and Start all check for that.
    /// </summary>
    public FlyFriend flyFriend;

    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        // Takes a pooled Fly object and places it on the player, matching the player's scale and
        // sorting so it draws alongside.
        if (GameStatus.Instance.IsFindFriends())
        {
            flyFriend = GameObjManager.Instance.GetGameObj("Prefabs/Fly").GetComponent<FlyFriend>();
            flyFriend.transform.position = transform.position;
            flyFriend.Reset();
            flyFriend.SetFollowTarget(flyTarget);
            flyFriend.SetPlayer(transform);
            flyFriend.transform.localScale = transform.localScale;
            flyFriend.SetSortingLayer(sRenderer.sortingLayerID);
            flyFriend.SetOrderLayer(sRenderer.sortingOrder);
        }
        // Runs before the start-scene check, so the over flag is cleared on every scene.
        GameStatus.Instance.SetIsOver(false);
        // On the start scene, music, saved state, bindings and analytics are all skipped.
        if (GameBaseStatus.Instance.GetRunSceneName() == GameBaseStatus.Instance.GetStartSceneName())
        {
            return;
        }



        level = GameStatus.Instance.gameStatusData.GetNumberValue("level").ToString("f0");
        // Every per-level value uses this prefix plus a suffix, for example prefix + "3" +
        // "PlayerPx".
        string key = GameStatus.Instance.GetSaveStartKey() + level;
        BgMusicManager.Instance.UpdateMusic(EncryptionManager.GetString(key + "bgMusicName"), 0.5f);
        // Keeps later music changes saved for this level; OnDestroy unbinds it.
        GameBaseStatus.Instance.Bind(ChangeBgMusic);

        GameStatus.Instance.isRelive = false;
        GameStatus.Instance.gameStatusData.Bind(ChangeStatus);
        audioManager = AudioManager.Instance.GetDefaultAudioStatusBase(MusicEnum.die.ToString());
        GameStatus.Instance.player = this.transform;
        GameStatus.Instance.playerKey = key;
        // Passes once isNew has been saved as 1 on an earlier run. Otherwise the player keeps its
        // position from the scene.
        if (EncryptionManager.GetDouble(key + "isNew") > 0.9)
        {
            Vector3 pa = new Vector3(
                 (float)EncryptionManager.GetDouble(key + "PlayerPx"),
                  (float)EncryptionManager.GetDouble(key + "PlayerPy"),
                                        (float)EncryptionManager.GetDouble(key + "PlayerPz"));
            transform.position = pa;
            if (flyFriend != null)
            {
                flyFriend.transform.position = transform.position;
            }

            // A saved status under 0.8 means the player was not alive (1) at the last save. Death
            // is then reapplied through a zero-delay timer rather than inside Start.
            if (EncryptionManager.GetDouble(key + "PlayerStatus") < 0.8)
            {
                Timer.Instance.DelayInvoke(0f, () =>
                {
                    GameStatus.Instance.SetPlayerStatus(PlayerStatus.DEATH);
                });
            }

            GameStatus.Instance.isRelive = true;
        }

        // Marks the level as visited and the player as alive, so the next load restores the
        // position.
        EncryptionManager.SetDouble(key + "isNew", 1);
        EncryptionManager.SetDouble(key + "PlayerStatus", 1);
        EncryptionManager.Save();

        GameStatus.Instance.SetAchievement("0");

        FireBaseManager.Instance.Analytics("level_num"+level);
    }
    /// <summary>
    /// Saves the current background music name under this level's key, which Start reads back to
    /// restore the music.
    /// </summary>
    private void ChangeBgMusic(DataBase d)
    {
        EncryptionManager.SetString(GameStatus.Instance.GetSaveStartKey() + level + "bgMusicName", GameBaseStatus.Instance.GetGBMusicName());
        EncryptionManager.Save();
    }

    private void OnDestroy()
    {
        if (flyFriend != null)
        {
            GameObjManager.Instance.RecycleObj(flyFriend.gameObject);
        }


        // Saves the position only when the level is not over; on the finish trigger,
        // SavePlayerPosition has already run.
        if (!GameStatus.Instance.IsOver())
        {
            GameStatus.Instance.SavePlayerPosition();
        }

        GameBaseStatus.Instance.Unbind(ChangeBgMusic);
        GameStatus.Instance.gameStatusData.Unbind(ChangeStatus);
        GameStatus.Instance.player = null;
        // Leaves the shared player status at 1 (alive) when the player is torn down.
        GameStatus.Instance.SetPlayerStatus(1);

      
    }

    /// <summary>
    /// Any ongoing contact, walls included, restores the jumps.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        jumpNum = 0;
    }
    void OnCollisionEnter2D(Collision2D collision2D)
    {
        // An impact faster than 20 relative units per second spawns a cloud, with play set to
        // false.
        if (collision2D.relativeVelocity.magnitude > 20)
        {
            CreateCloud(false);
        }
        jumpNum = 0;
        sprintNum = 0;
    }
    /// <summary>
    /// Does nothing once the level is over. SetIsOver(true) at the finish therefore stops any
    /// repeat handling.
    /// </summary>
    protected void OnTriggerEnter2D(Collider2D collider)
    {
        if (GameStatus.Instance.IsOver())
        {
            return;
        }

        // Both checkpoints and the finish update the leaderboard before their own handling.
        if (collider.tag == "ReliveTarget" || collider.tag == "Over")
        {
            GameStatus.Instance.SetLeaderboard();
        }


        if (collider.tag == "Enemy")
        {
            GameStatus.Instance.SetPlayerStatus(PlayerStatus.DEATH);
        }else if (collider.tag == "Over")
        {
            GameStatus.Instance.SavePlayerPosition();
            // This local shadows the level field and holds the next level number. Finishing level
            // 3 gives 4 and stores 1 under the prefix plus "4".
            double level = GameStatus.Instance.gameStatusData.GetNumberValue("level") + 1;
            EncryptionManager.SetInt(GameStatus.Instance.GetSaveStartKey()+(int)level, 1);
            EncryptionManager.Save();
            GameStatus.Instance.SetNowLevel();

            var t = 0.5f;


            // On the first finish that gives 4, friends are unlocked and the scene's "Fly" object
            // follows FlyTargetEx. If that object exists, the end screen is delayed to 5.5 s.
            if (level == 4 && !GameStatus.Instance.IsFindFriends())
            {
                EncryptionManager.SetString("FindFriends", "1");
                GameStatus.Instance.gameStatusData.SetStringValue("FindFriends", "1");
                EncryptionManager.Save();

                var _go = GameObject.Find("Fly");
                if (_go != null)
                {
                    var _fly = _go.GetComponent<FlyFriend>();
                    _fly.SetFollowTarget(transform.Find("FlyTargetEx"));
                    _fly.SetPlayer(transform);

                    t = 5.5f;
                }
                
            } else if (level == 5)
            {

                // Finishing with a next level of 5 saves and switches the start scene.
                EncryptionManager.SetString("StartScene2", "1");
                GameStatus.Instance.gameStatusData.SetStringValue("StartScene2","1");
                EncryptionManager.Save();

                GameStatus.Instance.SetStartScene("StartScene2");
            }


            // Phones push OverLayerEx2 after t. Other platforms first show the achievement, and
            // OverCallBack pushes the overlay afterwards.
            if (GallaTec.Utils.IsPhone())
            {
                Timer.Instance.DelayInvoke(t, () =>
                {
                    UIController.Instance.Push("OverLayerEx2");
                });
            }
            else
            {
                Timer.Instance.DelayInvoke(t, () =>
                {

                    GameStatus.Instance.SetAchievement(level.ToString("f0"), OverCallBack);

                   
                });
            }

            GameStatus.Instance.SetIsOver(true);
        } else if (collider.tag == "ReliveTarget")
        {
            // The checkpoint becomes the respawn target, and its position the saved relive point.
            GameStatus.Instance.target = collider.transform;
            // Uses the string level field, unlike the shadowing local in the finish branch.
            string key = GameStatus.Instance.GetSaveStartKey() + level;
            EncryptionManager.SetDouble(key + "RelivePx", collider.transform.position.x);
            EncryptionManager.SetDouble(key + "RelivePy", collider.transform.position.y);
            EncryptionManager.SetDouble(key + "RelivePz", collider.transform.position.z);
            EncryptionManager.Save();
        }

    }
    /// <summary>
    /// Pushes the end overlay when the achievement UI reports a close callback or no data at all.
    /// </summary>
    public void OverCallBack(UIData d)
    {
        if (d == null || d.uiChangeType == UIChangeType.close_callback)
        {
            UIController.Instance.Push("OverLayerEx2");
        }
    }

    /// <summary>
    /// Reacts only to real PlayerStatus changes, not to the initial bind call.
    /// </summary>
    private void ChangeStatus(DataBase data)
    {
        var key = GameStatus.Instance.GetSaveStartKey() + level;
        if (!data.initBind && data.ChangeDic.ContainsKey("PlayerStatus"))
        {
            if (data.GetNumberValue("PlayerStatus") == PlayerStatus.DEATH)
            {
                CreateCloud(false);

                audioManager.play();
                gameObject.SetActive(false);

                Timer.Instance.DelayInvoke(0.8f, ()=> {
                    UIController.Instance.Push("OverLayer");
                });

                // dieNum is the count before this death, so the score box pops when it is 0 or 10:
                // the first and eleventh deaths.
                int dieNum = GameStatus.Instance.GetPlayerDieNum();
                GameStatus.Instance.SetPlayerDieNum(dieNum + 1);
                if (dieNum < 15 && dieNum % 10 == 0)
                {
                    ScoreTheGameManager.Instance.PopScoreBox();
                }
                // A per-level death count is stored separately and mirrored into PlayerDieNum.
                int dieN = EncryptionManager.GetInt(key + "DieNum") + 1;
                EncryptionManager.SetInt(key + "DieNum", dieN);
                GameStatus.Instance.gameStatusData.SetNumberValue("PlayerDieNum", dieN);
                EncryptionManager.Save();

                GameStatus.Instance.SetLeaderboard();

                FireBaseManager.Instance.Analytics("die_level" + level);

                //震动 成功            
                VibrateManager.Instance.Vibrate(MoreMountains.NiceVibrations.HapticTypes.Success);
            }
            else if (data.GetNumberValue("PlayerStatus") == 1)
            {
             
                // Respawns at the checkpoint set this session, or otherwise at the saved relive
                // point.
                if (GameStatus.Instance.target == null)
                {
                    Vector3 pa = new Vector3((float)EncryptionManager.GetDouble(key + "RelivePx"),
                      (float)EncryptionManager.GetDouble(key + "RelivePy"),
                                            (float)EncryptionManager.GetDouble(key + "RelivePz"));
                    transform.position = pa;
                }
                else
                {
                    transform.position = GameStatus.Instance.target.position;
                }
                if (flyFriend != null)
                {
                    flyFriend.transform.position = transform.position;
                }

                // Reactivates the player and zeroes velocity and speed, so no momentum carries
                // over from before death.
                gameObject.SetActive(true);
                rb2d.velocity = new Vector2(0, 0);
                speed = 0;
               

            }
            // Every status change is saved; Start's under-0.8 check reads it back.
            EncryptionManager.SetDouble(key + "PlayerStatus", data.GetNumberValue("PlayerStatus"));
            EncryptionManager.Save();
        }
    }

    /// <summary>
    /// Spawns a pooled cloud under the player's parent with the same sorting. play is forwarded to
    /// DestroyCloud.Init.
    /// </summary>
    private void CreateCloud(bool play = true)
    {
        var _go = GameObjManager.Instance.GetGameObj("Prefabs/Cloud", transform.position, transform.rotation, transform.parent);
        _go.GetComponent<DestroyCloud>().Init(play);
        var _sp = _go.GetComponent<SpriteRenderer>();
        _sp.sortingLayerID = sRenderer.sortingLayerID;
        _sp.sortingOrder = sRenderer.sortingOrder;
    }


    /// <summary>
    /// Limited to sprintNumMax per airborne stretch. Freezing Y keeps the dash horizontal, and
    /// speed becomes ±sprintSpeed by facing. Update ends it after sprintTimeMax.
    /// </summary>
    public void Sprint()//冲刺
    {
        if (GameStatus.Instance.IsOver())
        {
            return;
        }
        if (sprintNum < sprintNumMax)
        {
            if (HintManager.Instance.IsHint("PlayerInputJHint"))
            {
                HintManager.Instance.RemoveHint("PlayerInputJHint");
            }
            isSprint = true;
            anim.SetBool("Sprint", true);
            rb2d.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
            if (lookingRight)
            {
                speed = sprintSpeed;
            }
            else
            {
                speed = -sprintSpeed;
            }

            CreateCloud();

            sprintNum++;
        }
    }

    /// <summary>
    /// Releases the Y freeze and clamps speed back into [-1,1], so a 5 from a sprint becomes 1.
    /// </summary>
    public void EndSprint()
    {
        if (GameStatus.Instance.IsOver())
        {
            return;
        }
        isSprint = false;
        sprintTime = 0f;
        anim.SetBool("Sprint", false);
        rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        if (speed > 1.0f)
        {
            speed = 1.0f;
        }else if (speed < -1.0f)
        {
            speed = -1.0f;
        }
       
    }
    /// <summary>
    /// Accelerates at 3 per second toward hor, capped at hor; from 0 with hor 1, full speed takes
    /// about 0.33 s. Reversing direction zeroes speed first. Once the level is over, input is
    /// forced to 0, so speed only decays.
    /// </summary>
    public void Walk(float hor)//走
    {
        if (GameStatus.Instance.IsOver())
        {
            hor = 0;
            isMove = false;
        }

        // Same-direction input during a sprint would otherwise clamp the sprint speed down to hor.
        if (isSprint)
        {
            if (hor > 0 && speed > 0)
            {
                return;
            }
            else if (hor < 0 && speed < 0)
            {
                return;
            }
        }

        if (hor > 0)
        {
            if (speed < 0)
            {
                speed = 0;
            }
            speed += Time.deltaTime * 3;
            if (speed > hor)
            {
                speed = hor;
            }
            isMove = true;
        }
        else if (hor < 0)
        {
            if (speed > 0)
            {
                speed = 0;
            }
            speed -= Time.deltaTime * 3;
            if (speed < hor)
            {
                speed = hor;
            }
            isMove = true;
        }
        else
        {
            isMove = false;
        }

        if ((speed > 0 && !lookingRight) || (speed < 0 && lookingRight))
        {
            Flip();
        }
    }
    /// <summary>
    /// EndSprint first releases the Y freeze. Zeroing vertical velocity makes each jump the same
    /// height, even while falling.
    /// </summary>
    public void Jump()//跳
    {
        if (GameStatus.Instance.IsOver())
        {
            return;
        }
        if (jumpNum < jumpMaxNum)
        {
            if (HintManager.Instance.IsHint("PlayerInputMoveHint"))
            {
                HintManager.Instance.RemoveHint("PlayerInputMoveHint");
            }
            EndSprint();

            rb2d.velocity = new Vector2(rb2d.velocity.x, 0);

            rb2d.AddForce(new Vector2(0, jumpForce));

            CreateCloud();

            jumpNum++;
        }
    }
    /// <summary>
    /// Pushes down with jumpForce, but only while airborne.
    /// </summary>
    public void Fall()//掉落
    {
        if (GameStatus.Instance.IsOver())
        {
            return;
        }
        EndSprint();
        if (!isGrounded)
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, 0);
            rb2d.AddForce(new Vector2(0, -jumpForce));

            CreateCloud();
        }
    }

    public void Explore()//探索功能
    {
        if (GameStatus.Instance.IsFindFriends())
        {
            if (HintManager.Instance.IsHint("PlayerInputKHint"))
            {
                HintManager.Instance.RemoveHint("PlayerInputKHint");               
            }else if (HintManager.Instance.IsHint("PlayerInputK2Hint"))
            {
                HintManager.Instance.RemoveHint("PlayerInputK2Hint");
            }
                flyFriend.Explore();
            
        }
        else
        {
            var _t = new string[]{ "4"};
            UIController.Instance.PushHint("需要完成关卡2", "需要完成关卡2",_t);
        }
    }


    /// <summary>
    /// Without input, speed decays by 3 per second toward 0 and stops there; from 1 it reaches 0 in
    /// about 0.33 s.
    /// </summary>
    private void UpdatePosition()
    {
        if (!isMove)
        {
            if (speed > 0)
            {
                speed -= Time.deltaTime * 3;
                if (speed < 0)
                {
                    speed = 0;
                }
            }
            else if (speed < 0)
            {
                speed += Time.deltaTime * 3;
                if (speed > 0)
                {
                    speed = 0;
                }
            }
        }
        anim.SetFloat("Speed", Mathf.Abs(speed));

        rb2d.velocity = new Vector2(speed * maxSpeed * 0.015f, rb2d.velocity.y);
     
        // Airborne frames set vSpeed and IsJump to 1. Grounded frames reset sprintNum and set
        // IsJump to 0.
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.05f, whatIsGround);
        anim.SetBool("IsGrounded", isGrounded);
        if (isGrounded == false)
        {
            anim.SetFloat("vSpeed", rb2d.velocity.y);
            DataManager.Instance.getData("IsJump").SetNumberValue("jump", 1);
        }
        else
        {
            sprintNum = 0;
            DataManager.Instance.getData("IsJump").SetNumberValue("jump", 0);
        }
    }

    /// <summary>
    /// Advances the guide from step "1" to "2" and removes the input hint if shown.
    /// </summary>
    private void GuideNext()
    {
        if (GuideManager.Instance.GetGuideNum() == "1")
        {
            GuideManager.Instance.SetGuideNum("2");
        }
        if (HintManager.Instance.IsHint("PlayerInputHint"))
        {
            HintManager.Instance.RemoveHint("PlayerInputHint");
        }
    }

    void Update()
    {
        if (joystick)
        {
            // Doubling and clamping to [-1,1] means half stick deflection already gives full
            // walking speed.
            float moveHor = joystick.Horizontal * 2;
            if (moveHor > 1)
            {
                moveHor = 1;

            }
            else if (moveHor < -1)
            {
                moveHor = -1;

            }
            Walk(moveHor);
        }

        if (isSprint)
        {
            sprintTime += Time.deltaTime;
            if (sprintTime >= sprintTimeMax)
            {
                EndSprint();
            }
        }
    }

    /// <summary>
    /// Applies velocity after Update has processed input for the frame.
    /// </summary>
    private void LateUpdate()
    {
        UpdatePosition();
    }

    /// <summary>
    /// Mirrors the sprite by negating its x scale; the fly friend's scale is copied only in Start.
    /// </summary>
    public void Flip()
    {
        lookingRight = !lookingRight;
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }
}
