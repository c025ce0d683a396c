/*
 * Runs a touch-driven free-kick game. A flick that starts in the bottom third of the screen and
 * leaves it launches the ball toward a target point, and later swipes move that point. Each
 * physics step steers the ball toward the target, and the keeper picks a dive once the ball is
 * close. Update runs each shot's timeline from shootTime: the height is set after 0.1 s, a miss is
 * declared between 1.1 and 1.7 s unless ShootEnd already ran, and ResetBall starts the next
 * attempt after 1.7 s. The board stored in PlayerPrefs ("ARCADE", "TIME ATTACK" or "WALL KICK")
 * chooses between a 60-second clock and a 13-ball limit, and wall mode adds defenders. Score,
 * timer, ball count and level each keep a copy at five times their value, and Update rewrites the
 * plain fields from those copies every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MainScript : MonoBehaviour {
	/// <summary>
	/// Set by ShootEnd and cleared by ResetBall; while it is false, Update treats the 1.1–1.7 s
	/// window after a shot as a miss.
	/// </summary>
	public bool shootEnded = true;
	public bool proVersion = false;
	
	public GameObject mainContainer;
	public GameObject container;
	public GameObject ball;
	public GameObject camContainer;
	public GameObject goalKeeper;

	public GameObject ballWall;

	public UILabel timeLeft;

	public GameObject goalPost;

	public Transform containerTarget;
	public Transform ballTarget;
	public Transform ballStart;
	public Transform camTarget;
	public GameObject target;
	
	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject messagePanel;
	public GameObject levelUp;
	public GameObject upgraded;
	
	public GameObject gameOverObj;
	public GameObject gamePauseObj;
	public GameObject gameBoardObj;
	
	public GameObject hedef;
	public GameObject hedef2;
	public GameObject x2;
	public GameObject saniye;
	
	public GameObject tutorialPanel;
	public GameObject parmak;
	public GameObject tutorialMetin;

	/// <summary>
	/// Set to true on every goal in ShootEnd; nothing in this class clears it.
	/// </summary>
	public bool cosku = false;
	
	public AudioClip shotSound;
	public AudioClip missSound;

	public Texture goalkeeperBlue;
	public Texture goalkeeperRed;
	public Texture goalkeeperBlack;

	public GameObject iconPlus;
	public GameObject iconCross;
	
	/// <summary>
	/// A shot's predicted time-to-plane must fall below this value before the keeper chooses a
	/// dive; Shoot rerolls it within 0.3–0.5 s for each shot.
	/// </summary>
	private float tepkiSuresi = 0.50f;

	public int level = 1;
	public bool isGoal = false;
	public bool gameEnded = false;
	public bool gamePaused = false;
	private string currentBoard;
	
	private bool isFlicked = false;
	private bool isOnAir = false;
	private bool ballReady = false;
	private bool viewMode = false;
	private Vector3 falso;
	/// <summary>
	/// Pixel size read once in Start; the touch zones and the shot height are measured against it.
	/// </summary>
	private Vector2 screenSize;
	/// <summary>
	/// Time.time of the last Shoot, or 0 between shots; every timed branch in Update requires it to
	/// be above zero.
	/// </summary>
	private float shootTime;
	/// <summary>
	/// Name of the texture applied at the last level-up, so the red and black swaps each play once;
	/// Replay clears it.
	/// </summary>
	private string goalkeeperUpgraded;
	/// <summary>
	/// Last three per-frame finger deltas of a flick; Shoot drains the queue to get the swipe
	/// direction, and a touch end clears it.
	/// </summary>
	private Queue<Dictionary<string, float>> lastMoves = new Queue<Dictionary<string, float>>();
	private Quaternion goalAngle;
	
	/// <summary>
	/// Makes calculateShoot set the height only once per shot; keeperCalculated does the same for
	/// the keeper dive.
	/// </summary>
	private bool shootCalculated = false;
	private bool keeperCalculated = false;
	
	/// <summary>
	/// Finger Y in pixels, measured from the bottom of the screen, taken from the latest move or
	/// release and read by calculateShoot.
	/// </summary>
	private float lastTouchY;
	
	/// <summary>
	/// Set by calculateShoot; yonAyarla steers only after it is true, so curving starts once the
	/// shot height is known.
	/// </summary>
	public bool yonBaslat = false;
	
	private int tutorialStep;
	
	/// <summary>
	/// Time.time at which the time-attack clock runs out; ballCounter is the number of balls left
	/// in the other modes.
	/// </summary>
	private float timer;
	private int ballCounter;
	private int goalCounter;
	public int score;
	public List<GameObject> footballers;
	/// <summary>
	/// Each sec field holds five times its plain counterpart, and Update copies it back divided by
	/// five. Every write in this class updates both, so a change made only to the plain field lasts
	/// until the next Update. For example, secLevel 5 gives level 1.
	/// </summary>
	private float secTimer;
	private int secBallCounter;
	private int secScore;
	private int secLevel = 5;
	/// <summary>
	/// Screen density used to scale in-flight swipes; 30 stays in place when Screen.dpi reports 0.
	/// </summary>
	private float dpi = 30f;
	
	private void Start () {
		goalCounter = 0;
		HOTween.Init(true, true, true);
		Time.timeScale = 1;
		
		if (!proVersion) {
			if (GameObject.Find("AdMobAndroidBanner") != null) GameObject.Find("AdMobAndroidBanner").GetComponent<AdMobAndroidAdapter>().createBanner();
		}
		// The persisted tutorial step: at 0 and 1 ResetBall shows the panel, and at 2 it destroys
		// it.
		tutorialStep = PlayerPrefs.GetInt("tutorialStep", 0);
		currentBoard = PlayerPrefs.GetString("CurrentBoard", "ARCADE");
		if (currentBoard == string.Empty) currentBoard = "ARCADE";
		
		if (currentBoard == "TIME ATTACK") {
			timer = Time.time + 60f; // Time.time + 60 = 1 dakika
			secTimer = timer * 5;
			
			rightPanel.transform.Find("time_label").GetComponent<UILabel>().text = "Time Left";
			target.GetComponent<MeshRenderer>().enabled = true;
		} else {
			// One ball is spent per non-goal shot in ResetBall, and the game ends when the count
			// reaches 0.
			ballCounter = 13;
			secBallCounter = ballCounter * 5;
			timeLeft.text = string.Format("{0:00}", ballCounter);
			
			rightPanel.transform.Find("time_label").transform.GetComponent<UILabel>().text = "Ball Left";
			target.GetComponent<MeshRenderer>().enabled = false;
		}
			
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;
		// Used with a 960-unit-tall UI to push the side panels to the screen edges.
		float aspectRatio = screenSize.x/screenSize.y;
		
		if (proVersion) {
			leftPanel.transform.parent.localPosition = new Vector3(0, 94, 177);
		} else {
			leftPanel.transform.parent.localPosition = new Vector3(0, 0, 177);
		}
		// Half the UI width: on a 16:9 screen the aspect is about 1.778, so the panels sit at x =
		// ±853.3.
		leftPanel.transform.localPosition = new Vector3(-960*aspectRatio/2, leftPanel.transform.localPosition.y, leftPanel.transform.localPosition.z);
		rightPanel.transform.localPosition = new Vector3(960*aspectRatio/2, rightPanel.transform.localPosition.y, rightPanel.transform.localPosition.z);
		
		// Skorlarin yazdirilmasi
		leftPanel.transform.Find("hscore").GetComponent<UILabel>().text = string.Format("{0:00000}",PlayerPrefs.GetInt(currentBoard+"_HighScore", 0));
		rightPanel.transform.Find("level").GetComponent<UILabel>().text = string.Format("{0:00}",level);
		
		if (Screen.height <= 320) { // Buras iphone 2G, iphone 3G ve iphone 3GS icin
			QualitySettings.SetQualityLevel(0);
		} else if (Screen.height <= 500) { // Buras iphone 4G, iPad 1 ve iPad 2 icin
			QualitySettings.SetQualityLevel(1);
		} else { // Buras iphone 4S, iPhone 5, iPod Touch 5 ve diger sonrasi icin
			// Only the highest quality tier spawns the crowd prefab at z = 50 and adds
			// CombineChildren to it.
			GameObject spec = (GameObject)GameObject.Instantiate(Resources.Load("Seyirciler"), new Vector3(0, 0, 50), Quaternion.identity);
			spec.AddComponent<CombineChildren>();
			QualitySettings.SetQualityLevel(2);
		}
		
		// shootTime is still 0 here, so this first reset spends no ball.
		ResetBall();
		if (Screen.dpi > 0) dpi = Screen.dpi; 
	}
	
	/// <summary>
	/// Maps the finger's height above the bottom third onto the target's Y, using two thirds of the
	/// screen as the scale. Example: on a screen 960 pixels tall, lastTouchY 640 gives (640 − 320)
	/// / 633.6 ≈ 0.505, so the target y becomes about 1.52. A finger exactly on the third line
	/// gives 0.
	/// </summary>
	private void calculateShoot () {
		if (!shootCalculated) {
			float shootHeight = (lastTouchY - screenSize.y/3) / (screenSize.y * .66f);
			hedef.transform.position = new Vector3(hedef.transform.position.x, shootHeight * 3, hedef.transform.position.z);
			shootCalculated = true;
		
			yonBaslat = true;
		}
	}
	
	/// <summary>
	/// Both ends are inclusive, so a value on a shared boundary such as 0.5 lands in whichever band
	/// calculateKeeperAnimation tests first.
	/// </summary>
	bool Range (float rValue, float rMin, float rMax) {
		if (rValue >= rMin && rValue <= rMax) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Picks a keeper clip from a point on the goal plane. The x bands are split at ±0.5, ±1.7,
	/// ±3.7 and ±30, and y thresholds of 0.65, 1 and 1.5 pick the height. Negative x gives the
	/// "_sag" clips and positive x the "_sol" clips. Example: (−2.0, 0.4) falls in the −3.7..−1.7
	/// band, below 0.65 and with x above −2.3, so it returns "orta_sag"; (−2.5, 0.4) returns
	/// "uzak_sag". Beyond ±30 the result is the empty string.
	/// </summary>
	private string calculateKeeperAnimation(Vector2 konum) {
		string animasyon = string.Empty;
		if (Range(konum.x, -0.5f, 0.5f)) {
			if (konum.y > 1.5f) {
				animasyon = "yukari";
			} else if (konum.y > 0.65f) {
				animasyon = "one";
			} else {
				animasyon = "asagi";
			}
		} else if (Range(konum.x, -1.7f, -0.5f)) {
			if (konum.y < 1f) {
				animasyon = "yakin_sag";
			} else {
				animasyon = "yakin_90_sag";
			}
		} else if (Range(konum.x, 0.5f, 1.7f)) {
			if (konum.y < 1f) {
				animasyon = "yakin_sol";
			} else {
				animasyon = "yakin_90_sol";
			}
		} else if (Range(konum.x, -3.7f, -1.7f)) {
			if (konum.y > 1.5f) {
				animasyon = "uzak_90_sag";
			} else if (konum.y > 0.65f) {
				animasyon = "uzak_sag";
			} else if (konum.x > -2.3f) {
				animasyon = "orta_sag";
			} else {
				animasyon = "uzak_sag";
			}
		} else if (Range(konum.x, 1.7f, 3.7f)) {
			if (konum.y > 1.5f) {
				animasyon = "uzak_90_sol";
			} else if (konum.y > 0.65f) {
				animasyon = "uzak_sol";
			} else if (konum.x < 2.3f) {
				animasyon = "orta_sol";
			} else {
				animasyon = "uzak_sol";
			}
		} else if (Range(konum.x, -30f, -3.7f)) {
			animasyon = "bakis_sag";
		} else if (Range(konum.x, 3.7f, 30f)) {
			animasyon = "bakis_sol";
		}
		return animasyon;
	}
    
	private void Update () {
		if (currentBoard == "TIME ATTACK") Timer();
		
		if (!gameEnded && !gamePaused) {
			// The branches are exclusive and checked in this order, so the 1.7 s reset wins. The
			// miss call needs both its window and !shootEnded, so a result already reported
			// through ShootEnd prevents it.
			if (Time.time > shootTime+1.7f && shootTime > 0) { // ZAMAN ZATEN!
				ResetBall();
			} else if (!shootCalculated && Time.time > shootTime+.1f && shootTime > 0) { // Calculate shooting direction and TARGET ball to the direction
				calculateShoot();
			} else if (Time.time <= shootTime+1.7f && Time.time >= shootTime+1.1f && shootTime > 0 && !shootEnded) { // Shooting end calculation, set everything
				ShootEnd(-1,0);
			}

			bool touchBegan;
			bool touchMove;
			bool touchEnded;
			float touchDeltaX = 0;
			float touchDeltaY = 0;
			
			// Only the first touch is read. Stationary counts as a move, so a held finger keeps
			// refreshing lastTouchY.
			touchBegan = (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
			touchEnded = (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended);
			touchMove = (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary));
			// Falls back to 0 when no finger is down.
			float lastY = Input.touchCount > 0 ? Input.GetTouch(0).position.y : 0;
			if (touchMove) {
				touchDeltaX = Input.GetTouch(0).deltaPosition.x;
				touchDeltaY = Input.GetTouch(0).deltaPosition.y;
			}

			if(touchBegan) {
				// For tutorial panel
				if (tutorialStep < 2) {
					// Each of the first two touches advances the step, stores it, and moves the
					// panel off screen; ResetBall then shows the next step or destroys the panel.
					PlayerPrefs.SetInt("tutorialStep", tutorialStep += 1);
					tutorialPanel.transform.localPosition = new Vector3(0, -1000, 0);
				}
				if (lastY < (screenSize.y/3) && !isOnAir) { // Dokunma alani topla ayni bolgedeyse ve top havada degilse, topa tekmeye hazir hale getir.
					ballReady = true;
					viewMode = false;
				} else { // Aksi halde topa tekmeye HAZIR HALE GETIRME.
					ballReady = false;
					
					if (!isOnAir) { // Top havada DEGIL ise viewMode yap
						viewMode = true;
					} else {
						viewMode = false;
					}
				}
			}
			
			if (touchMove && !viewMode) { // In viewMode the touch only views the shooting area, the ball is not kicked.
                lastTouchY = lastY;

                // Before the shot, the three newest deltas are kept. Once the finger passes the
                // bottom third the ball is shot, so the flick is judged by its last three frames
                // before crossing.
                if (!isFlicked && ballReady) {
					Dictionary<string, float> lastMove = new Dictionary<string, float>();
					lastMove.Add("x", touchDeltaX);
					lastMove.Add("y", touchDeltaY);
					lastMoves.Enqueue(lastMove);
					if (lastMoves.Count > 3) lastMoves.Dequeue();
				
					if (lastTouchY > (screenSize.y/3)) { // Dokunma SHOOT ALANININ ACIK bolgesine ulastiysa,
						Shoot(); // 'Shoot' his job.
					}
				} else if (isOnAir) {
					// After the shot, swipes shift the target. Each delta is clamped to ±10 pixels
					// per frame, divided by dpi, then scaled by 6 horizontally and 2 vertically.
					// Example: at dpi 320, a delta x of 10 moves the target 0.1875. Nothing moves
					// until shootCalculated is true.
					Vector3 ballPos = hedef.transform.position;
					touchDeltaX = Mathf.Clamp(touchDeltaX, -10f, 10f);
					touchDeltaY = Mathf.Clamp(touchDeltaY, -10f, 10f);
					if (shootCalculated) {
						hedef.transform.position = new Vector3(ballPos.x + touchDeltaX/dpi*6, ballPos.y + touchDeltaY/dpi*2, ballPos.z); // 'ballPos.z' must be hold ON SCREEN Z VALUE.
					}
                }
            }

            // When touch ended, reset the touch state.
            if (touchEnded) {
				// Lifting the finger right after the shot, while isFlicked and ballReady are still
				// set, fixes the height from the release point before Update's 0.1 s fallback can.
				if (ballReady && isFlicked == true) {
					lastTouchY = lastY;
					calculateShoot();
				}
				isFlicked = false;
				ballReady = false;
				viewMode = false;
				lastMoves.Clear();
			}
		}
		
		// Rewrites the plain fields from the five-times copies every frame, paused or not.
		if (score != secScore/5) score = secScore/5;
		if (timer != secTimer/5) timer = secTimer/5;
		if (ballCounter != secBallCounter/5) ballCounter = secBallCounter/5;
		if (level != secLevel/5) level = secLevel/5;
	}
	
	/// <summary>
	/// Extends the clock by whole seconds and keeps secTimer in step, so Update does not undo the
	/// change.
	/// </summary>
	public void addTime(int added) {
		timer = timer + added;
		secTimer = timer * 5;
	}
	
	/// <summary>
	/// Shows remaining time with NGUI color tags: red under 10 s, yellow under 30 s, green
	/// otherwise. Example: 75.4 s left shows "01:15" in green. At zero the game ends only once the
	/// ball is not in the air and the game has not already ended, so a shot in flight finishes
	/// first; after that the label stops updating.
	/// </summary>
	private void Timer() {
		// Kalan sure
		float gecenSure = (timer-Time.time);
		string formatla = "[FFFFFF]";
		if (gecenSure <= 0) {
			if (!isOnAir && !gameEnded) GameOver();
		} else if (gecenSure < 10) {
			formatla = "[CC0000]";
		} else if (gecenSure < 30) {
			formatla = "[BBAA00]";
		} else {
			formatla = "[22FF00]";
		}
		// Saati ekrana yazdirma
		if (gecenSure >= 0) {
			float dakika = Mathf.Floor(gecenSure/60);
			float saniye = Mathf.Floor(gecenSure) - (dakika*60);
			timeLeft.text = formatla + string.Format("{0:00}:{1:00}", dakika, saniye) + "[-]";
		}
	}
	
	/// <summary>
	/// Steering adds forces, so it runs on the physics step.
	/// </summary>
	private void FixedUpdate() {
		if (isOnAir) {
			yonAyarla();
		}
	}
	
	/// <summary>
	/// Predicts where the ball crosses the target's z, assuming constant forward speed plus
	/// gravity: t = dz / vz, and height = y + vy·t + g·t²/2, computed through yvelo. Example: dz
	/// 10, vz 20 gives t = 0.5; with vy 4 and g −9.81, yvelo = 1.5475, so from y 0.5 the height is
	/// about 1.27. hedef2 marks the predicted point.
	/// </summary>
	private void yonAyarla() {
		if (yonBaslat == true) {
			float hedefMesafe = hedef.transform.position.z - ball.rigidbody.position.z;
			if (hedefMesafe > 0) { // Hedef topun onunde mi
				if (ball.rigidbody.velocity.z > 0) { // Top yaklasiyor mu?
					
					// Topun hedef duzlemine ulasmasi icin gececek zaman
					float hedefyazilecekZaman = hedefMesafe / ball.rigidbody.velocity.z;
					
					float yvelo = ball.rigidbody.velocity.y + hedefyazilecekZaman * Physics.gravity.y / 2;
					
					// Topun hedef duzleminde ulasacagi yukseklik
					float bakilacakSatir = ball.rigidbody.position.y + (yvelo * hedefyazilecekZaman);

					hedef2.transform.position = new Vector3((ball.rigidbody.position.x + (ball.rigidbody.velocity.x * hedefyazilecekZaman)), bakilacakSatir, hedef.transform.position.z);
					
					// The force is proportional to the predicted miss, ×7 sideways and ×10
					// vertically, and applied in the ball's local axes (the ball faced the target
					// at the shot). It shrinks to zero once the prediction is on target.
					ball.rigidbody.AddRelativeForce(new Vector3((hedef.transform.position.x - (ball.rigidbody.position.x + (ball.rigidbody.velocity.x * hedefyazilecekZaman)))*7, (hedef.transform.position.y - bakilacakSatir)*10, 0));
					
					// When time-to-plane drops below tepkiSuresi the keeper dives, once per shot.
					// Above level 5 it aims at the midpoint between the player's target and the
					// current prediction.
					if (hedefyazilecekZaman < tepkiSuresi && !keeperCalculated) {
						string keeperAnim;
						if (level > 5) {
							keeperAnim = calculateKeeperAnimation(new Vector2((hedef.transform.position.x+hedef2.transform.position.x)/2, (hedef.transform.position.y+hedef2.transform.position.y)/2));
						} else {
							keeperAnim = calculateKeeperAnimation(hedef2.transform.position);
						}
						keeperCalculated = true;
						goalKeeper.animation.Play(keeperAnim);
					}
				}
			}
		}
	}
	
	void CreateFootballer(Vector3 pos) {
		GameObject newObj = Instantiate(Resources.Load("Footballer")) as GameObject;
		newObj.name = "Footballer";
		
		newObj.transform.position = new Vector3(pos.x, 0, pos.z);
		newObj.transform.LookAt(ball.transform);
		
		footballers.Add(newObj);
	}
	
	private void Shoot() { // Burada topa kuvvet uygulanip ct hedefe vurdururuyoruz
		// Sums the queued deltas, emptying the queue.
		float toplamX = 0;
		float toplamY = 0;
		for (int i = 0, j = lastMoves.Count; i<j; i++) {
			float nX = 0;
			float nY = 0;
			Dictionary<string, float> nextObj = lastMoves.Dequeue();
			nextObj.TryGetValue("x", out nX);
			nextObj.TryGetValue("y", out nY);
			toplamX = toplamX + nX;
			toplamY = toplamY + nY;
		}
		
		// The ratio of sideways to upward swipe sets target x piecewise linearly. Up to ±0.35 it
		// maps to ±2.8, and beyond that x grows 2.2 per unit, meeting at 2.8. Examples: 6/30 = 0.2
		// gives 1.6; 15/30 = 0.5 gives 3.13; the clamp at 10 gives 24.03. A zero upward sum with a
		// nonzero sideways sum divides to infinity, which the clamp turns into ±10.
		float lastMove = toplamX/toplamY;
		lastMove = Mathf.Clamp(lastMove, -10f, 10f);
		float targetX;
		if (lastMove > 0.35f) {
			targetX = 2.8f + ((lastMove-0.35f) * 2.2f);
		} else if (lastMove < -0.35f) {
			targetX = -2.8f + ((lastMove+0.35f) * 2.2f);
		} else {
			targetX = ((lastMove * 2.8f) / 0.35f);
		}
		// Height 4 is provisional; calculateShoot replaces it.
		hedef.transform.position = new Vector3(targetX, 4, hedef.transform.position.z);
		
		// Scaling by mass makes the resulting speed change independent of the ball's mass; a
		// farther target gets proportionally more force.
		float forcePower = Vector3.Distance(hedef.transform.position, ballStart.position) * 60 * ball.rigidbody.mass;
		
		ball.GetComponent<PhysicFix>().status = true;
		ball.rigidbody.isKinematic = false;
		ball.transform.LookAt(hedef.transform);
		ball.rigidbody.AddRelativeForce(Vector3.forward * forcePower);
		ball.transform.GetComponent<TrailRenderer>().time = 1;
		audio.PlayOneShot(shotSound, 1.0f);
		
		// These flags and shootTime start the shot timeline that Update follows.
		isOnAir = true;
		isFlicked = true;
		shootTime = Time.time;
		
		Camera.mainCamera.GetComponent<CamFollow>().FollowBall(true);
		// Random.Range(0, 100) returns 0–99, so each defender jumps on 51–99, a 49% chance.
		if (currentBoard == "WALL KICK") {
			for (int i = 0; i < footballers.Count; i++) {
				if (Random.Range(0, 100) > 50) {
					footballers[i].animation.Play("zipla");
				}
			}
		}
		// Reaction time rises with level. At level 1 the base is 0.29 minus up to 0.3, so the
		// clamp always gives 0.3. At level 5 it is 0.45 minus up to 0.167, i.e. 0.3–0.45. At level
		// 10 there is no randomness and 0.65 clamps to 0.5, so the keeper commits earlier.
		float random = Random.Range(0.0f, 0.3f - (level-1f)*0.3f/9f);
		tepkiSuresi = 0.25f + (level*0.04f) - random;
		tepkiSuresi = Mathf.Clamp(tepkiSuresi, 0.3f, 0.5f);
	}
	
	/* Top Sifirlamasi */
	
	public void ResetBall(){
		// Runs at start, 1.7 s after each shot, and from Replay. It restores the ball, camera and
		// keeper, handles level-ups and bonuses, spends a ball on misses, and clears the per-shot
		// flags last.
		if (tutorialStep == 0) {
			tutorialPanel.transform.localPosition = new Vector3(0, 0, 0);
		}
		if (tutorialStep == 1) {
			tutorialPanel.transform.localPosition = new Vector3(0, 0, 0);
			tutorialMetin.GetComponent<UILabel>().text = "You can give curve by\nmoving your finger until\nthe ball reaches the goal";
			parmak.animation.Play("parmak_falso");
		}
		if (tutorialStep == 2) {
			Destroy(tutorialPanel);
		}
		
		// The kick spot circles the target by up to ±50° around the vertical axis.
		goalAngle = Quaternion.AngleAxis(Random.Range(-50f,50f), Vector3.up);
		
		// Level 1 gives −15, level 5 gives −19 and level 10 gives −24.
		float distance = Mathf.Clamp(-14 - level, -25, -15);
		mainContainer.transform.position = containerTarget.position + goalAngle * containerTarget.forward * distance;
		mainContainer.transform.LookAt(containerTarget);
		container.transform.localEulerAngles = new Vector3(0,0,0);
		
		// The ball stays kinematic, with rotation frozen and no trail, until the next Shoot.
		ball.GetComponent<PhysicFix>().status = false;
		ballTarget.position = new Vector3(containerTarget.position.x, ballTarget.position.y, containerTarget.position.z);
		ball.rigidbody.isKinematic = true;
		ball.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		ball.transform.GetComponent<TrailRenderer>().time = 0;
		ball.transform.localEulerAngles = new Vector3(0,0,0);
		ball.rigidbody.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		ball.rigidbody.transform.position = ballStart.position;
		ball.rigidbody.transform.LookAt(ballTarget.transform);
		ball.transform.Find("ball").transform.eulerAngles = new Vector3(0,0,0);
		camContainer.transform.localEulerAngles = new Vector3(0,0,0);
		
		Camera.mainCamera.GetComponent<CamFollow>().FollowBall(false);
		
		goalKeeper.animation.Play("hazir");
		target.GetComponent<GoalTarget>().TargetReset();

		iconPlus.GetComponent<MeshRenderer>().enabled = false;
		iconCross.GetComponent<MeshRenderer>().enabled = false;
		
		// Old defenders are destroyed, then new ones are placed around the midpoint between
		// ballStart and the target: three above level 5, two from level 3 to 5, otherwise one.
		if (currentBoard == "WALL KICK") {
			while (footballers.Count > 0) {
				Destroy(footballers[0]);
				footballers.RemoveAt(0);
			}
			if (level > 5) {
				Vector3 player1 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(-2f, -0.8f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				Vector3 player2 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(0.8f, 2f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				Vector3 player3 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(-0.6f, 0.6f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				CreateFootballer(player3);
				CreateFootballer(player1);
				CreateFootballer(player2);
			} else if (level > 2) {
				Vector3 player1 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(-2f, -0.3f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				Vector3 player2 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(0.3f, 2f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				CreateFootballer(player1);
				CreateFootballer(player2);
			} else {
				Vector3 player1 = new Vector3(((ballStart.position.x+target.transform.position.x)/2) + Random.Range(-2f, 2f), (ballStart.position.y+target.transform.position.y)/2, ((ballStart.position.z+target.transform.position.z)/2) + Random.Range(-1f, 1f));
				CreateFootballer(player1);
			}
		}
		// Ten goals raise the level, up to 10. The target speeds up by 0.001 while below 0.007 and
		// shrinks by 0.12 while above 0.9.
		if (level < 10 && goalCounter > 9){
			level++;
			secLevel = level * 5;
			goalCounter = 0;
			rightPanel.transform.Find("level").GetComponent<UILabel>().text = string.Format("{0:00}",level);
			levelUp.animation.Play();
			if (level > 1) {
				if (target.GetComponent<GoalTarget>().hiz < .007f) target.GetComponent<GoalTarget>().hiz += 0.001f;
				target.GetComponent<GoalTarget>().changePos = true;
				if (target.GetComponent<GoalTarget>().boyut > .9f) target.GetComponent<GoalTarget>().boyut -= 0.12f;
			}
			// The keeper texture turns red at level 4 and black at level 7.
			if (level == 4 && goalkeeperUpgraded != "goalkeeperRed") {
				goalKeeper.transform.FindChild("goalkeeper_b").renderer.material.SetTexture("_MainTex", goalkeeperRed);
				upgraded.animation.Play();
				goalkeeperUpgraded = "goalkeeperRed";
			}
			if (level == 7 && goalkeeperUpgraded != "goalkeeperBlack") {
				goalKeeper.transform.FindChild("goalkeeper_b").renderer.material.SetTexture("_MainTex", goalkeeperBlack);
				upgraded.animation.Play();
				goalkeeperUpgraded = "goalkeeperBlack";
			}
		}
		if (level > 1) target.GetComponent<GoalTarget>().changePos = true;
		
		x2.active = false; // Gozukmuyorsa
		x2.GetComponent<x2Script>().Sifirla();
		saniye.active = false;
		saniye.GetComponent<saniyeScript>().Sifirla();
		// The x2 bonus appears on rolls of 81–99, a 19% chance. The seconds bonus is tried only in
		// time attack when x2 did not appear: 0.81 × 0.19 ≈ 15% of resets.
		if (currentBoard == "TIME ATTACK" || currentBoard == "ARCADE") {
			if (Random.Range(0, 100) > 80) {	// If random number value more than 80 that means...
				x2.active = true; // Appear 'x2'
				x2.GetComponent<x2Script>().Baslat();
			} else if (currentBoard == "TIME ATTACK") {
				if (Random.Range(0, 100) > 80) {	
					saniye.active = true; // Appear the bonus seconds
					saniye.GetComponent<saniyeScript>().Baslat();
				}
			}
		}
		if (currentBoard != "TIME ATTACK") {
			// A ball is spent only when a shot happened and it was not a goal. Both flags are read
			// before they are cleared below.
			if (!isGoal && shootTime > 0) {
				ballCounter--;
				secBallCounter = ballCounter*5;
				timeLeft.text = string.Format("{0:00}",ballCounter);
				if (ballCounter == 0) {
					GameOver();
				}
			}
		}
		
		// Per-shot state is cleared only now, after the ball count above has used it.
		goalPost.GetComponent<GoalPostScript>().Reset();
		shootEnded = false;
		keeperCalculated = false;
		isGoal = false;
		isOnAir = false;
		isFlicked = false;
		ballReady = false;
		viewMode = false;
		shootTime = 0;
		shootCalculated = false;

		yonBaslat = false;
	}
	
	/// <summary>
	/// sec −1 means a miss; otherwise sec is the goal's tier and dis adds to the points. shootEnded
	/// is set first, so Update adds no miss afterward.
	/// </summary>
	public void ShootEnd(int sec, float dis) {
		string message = string.Empty;
		GameObject messageText = messagePanel.transform.Find("message").gameObject;
		shootEnded = true;
		if (currentBoard == "TIME ATTACK") {
			// Gol olmus eger, sec -1 degilse ...
			if (sec > -1) {
				// The bonus 3 seconds change the message only; the timer below grows by sec.
				int timeAdded = sec;
				if (saniye.GetComponent<saniyeScript>().hit) {
					timeAdded = timeAdded + 3;
				}
				if (timeAdded == 0) {
					message = "[FFFFFF]GOAL";
				}
				if (timeAdded == 1) {
					message = "[22FF00]+1 SECONDS";
				}
				if (timeAdded == 2) {
					message = "[22FF00]+2 SECONDS";
				}
				if (timeAdded >= 3) {
					message = "[22FF00]+" + timeAdded + " SECONDS";
				}
				// A goal scores 10 when sec is 0, otherwise (30·sec + 10·sec·dis)·level, rounded.
				// Example: sec 2, dis 0.5, level 3 gives 210, or 420 with x2.
				int newScore = 10;
				// Gol olmus VE x2 yazisi gelmisse ... , dis uzaklik
				if (sec > 0) newScore = Mathf.RoundToInt((sec*30f + (sec*dis*10f))*level);
				if (x2.GetComponent<x2Script>().hit) newScore *= 2;
				AddScore(newScore);
				goalCounter++;
				isGoal = true;
				cosku = true;
				timer = timer + sec;
				secTimer = timer * 5;
			} else {
				message = "[FF0000]MISS!!";
				audio.PlayOneShot(missSound, 1.0f);
			}
		} else {
			// The message shows the base tier of 30, 60 or 90 times the level, without the dis
			// part, and "x2" is appended when the score doubles.
			if (sec > -1) {
				if (sec == 0) {
					message = "[FFFFFF]10";
				}
				if (sec == 1) {
					message = "[22FF00]30x" + level;
				}
				if (sec == 2) {
					message = "[22FF00]60x" + level;
				}
				if (sec == 3) {
					message = "[22FF00]90x" + level;
				}
				int newScore = 10;
				if (sec > 0) newScore = Mathf.RoundToInt((sec*30f + (sec*dis*10f))*level);
				if (x2.GetComponent<x2Script>().hit) {
					newScore = newScore*2;
					message = message + "x2";
				}
				AddScore(newScore);
				goalCounter++;
				isGoal = true;
				cosku = true;
			} else {
				message = "[FF0000]MISS!!";
				audio.PlayOneShot(missSound, 1.0f);
			}
		}
		// The panel plays only when a message was set; in the non-time modes, a sec above 3 sets
		// none.
		if (message != string.Empty) {
			messageText.GetComponent<UILabel>().text = message;
			messagePanel.animation.Play();
		}
	}
	
	/// <summary>
	/// Read from the five-times copy.
	/// </summary>
	public int getScore() {
		return secScore/5;
	}
	
	/// <summary>
	/// Keeps both copies in step and stores a separate high score for each board.
	/// </summary>
	private void AddScore(int newScore) {
		score += newScore;
		secScore = score * 5;
		leftPanel.transform.Find("score").GetComponent<UILabel>().text = string.Format("{0:00000}",score);
		// Chose the HIGH SCORE
		if (score > PlayerPrefs.GetInt(currentBoard+"_HighScore", 0)) {
			PlayerPrefs.SetInt(currentBoard+"_HighScore", score);
			leftPanel.transform.Find("hscore").GetComponent<UILabel>().text = string.Format("{0:00000}",score);
		}
	}
	
	/* GAME OVER DOING, GAME PAUSED DOING, REPLAY DOING...   */
	
	private void GameOver() {
		// Fills in the result labels and swaps the UI cameras. It stores the score locally, and
		// gameEnded stops input and the shot timeline in Update. Non-pro builds show a cached
		// interstitial and cache the next one.
		if (PlayerPrefs.GetString("PlayerName", string.Empty) != string.Empty) {
			GameObject.Find("player_name").GetComponent<UILabel>().text = PlayerPrefs.GetString("PlayerName", string.Empty);
		}
		GameObject.Find("player_score").GetComponent<UILabel>().text = "" + score;
		GameObject.Find("high_score").GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt(currentBoard+"_HighScore", 0);
		gameOverObj.camera.enabled = true;
		gameOverObj.GetComponent<UICamera>().enabled = true;
		gameBoardObj.camera.enabled = false;
		gameBoardObj.GetComponent<UICamera>().enabled = false;
		GetComponent<ScoresSend>().WriteLocalScore(score, currentBoard);
		gameEnded = true;
		if (!proVersion && ChartBoostAndroid.hasCachedInterstitial(null)) {
			ChartBoostAndroid.showInterstitial(null);
			ChartBoostAndroid.cacheInterstitial(null);
		}
	}
	
	/// <summary>
	/// Returns to level 1 and score 0, restores the blue keeper, and restarts the clock or the 13
	/// balls; time attack also resets the target's speed, size and movement.
	/// </summary>
	public void Replay() {
		Time.timeScale = 1;
		level = 1;
		score = 0;
		goalCounter = 0;
		secLevel = level * 5;
		secScore = score * 5;
		gameEnded = false;
		gamePaused = false;
		leftPanel.transform.Find("score").GetComponent<UILabel>().text = string.Format("{0:00000}",0);
		leftPanel.transform.Find("hscore").GetComponent<UILabel>().text = string.Format("{0:00000}",PlayerPrefs.GetInt(currentBoard+"_HighScore", 0));
		rightPanel.transform.Find("level").GetComponent<UILabel>().text = string.Format("{0:00}",level);
		gamePauseObj.camera.enabled = false;
		gamePauseObj.GetComponent<UICamera>().enabled = false;
		gameOverObj.camera.enabled = false;
		gameOverObj.GetComponent<UICamera>().enabled = false;
		gameBoardObj.camera.enabled = true;
		gameBoardObj.GetComponent<UICamera>().enabled = true;
		goalKeeper.transform.FindChild("goalkeeper_b").renderer.material.SetTexture("_MainTex", goalkeeperBlue);
		goalkeeperUpgraded = string.Empty;
		
		if (currentBoard == "TIME ATTACK") {
			timer = Time.time + 60f; // Time.time + 60 = 1 dakika
			secTimer = timer * 5;
			target.GetComponent<GoalTarget>().hiz = .002f;
			target.GetComponent<GoalTarget>().changePos = false;
			target.GetComponent<GoalTarget>().boyut = 2f;
		} else {
			ballCounter = 13;
			secBallCounter = ballCounter*5;
			timeLeft.text = string.Format("{0:00}",ballCounter);
		}
		// A shot still in flight goes with the old game, so the reset below spends no ball for it.
		shootTime = 0;
		ResetBall();
	}
	
	/// <summary>
	/// Toggles the pause. A time scale of 0 stops Time.time, so the clock and the shot timeline
	/// freeze, and gamePaused blocks input.
	/// </summary>
	public void Pause() {
		gamePaused = !gamePaused;
		if (gamePaused) {
			Time.timeScale = 0;
			gamePauseObj.camera.enabled = true;
			gamePauseObj.GetComponent<UICamera>().enabled = true;
			gameBoardObj.camera.enabled = false;
			gameBoardObj.GetComponent<UICamera>().enabled = false;
		} else {
			Time.timeScale = 1;
			gamePauseObj.camera.enabled = false;
			gamePauseObj.GetComponent<UICamera>().enabled = false;
			gameBoardObj.camera.enabled = true;
			gameBoardObj.GetComponent<UICamera>().enabled = true;
		}
	}
	
	/// <summary>
	/// Empty names are ignored, so the previously stored name stays in place for GameOver.
	/// </summary>
	public void EnterPlayerName(string name) {
		if (name != string.Empty) {
			PlayerPrefs.SetString("PlayerName", name);
		}
	}
}
