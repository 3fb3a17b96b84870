using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part: registers the stages, loads the first, then reads lines "FRAMES [KEY ...]" from
// standard input: the keys are held for that many frames of 1/60 s, then one status line is printed.
// It ends at the end of input or when the game quits.
Stages.Register();
Engine.LoadScene(0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string unknown = words.Where((word, i) => i == 0 ? !int.TryParse(word, out _) : !Enum.GetNames<KeyCode>().Contains(word)).FirstOrDefault();
	if (words.Length == 0 || unknown != null)
	{
		Console.WriteLine($"skipped: '{unknown}' is no frame count or key; a line is FRAMES [KEY ...], keys: {string.Join(" ", Enum.GetNames<KeyCode>())}");
		continue;
	}
	Engine.Hold(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
	for (int frame = int.Parse(words[0]); frame > 0 && !Engine.quit; frame--)
		Engine.Step();
	Console.WriteLine(Status());
}
if (Engine.quit)
	Console.WriteLine("the game quit");

static string Status()
{
	SceneShifter rig = SceneShifter.instance;
	PlayerMovement ball = rig.player;
	Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
	Transform sprite = ball.playerAnimation.transform;
	PlayerTimer timer = rig.timer;
	LevelName title = LevelName.instance;
	Scene scene = SceneManager.GetActiveScene();
	return $"scene {scene.buildIndex} {scene.name} | time {Time.time:0.00}"
		+ $" | ball {(Vector2)ball.transform.position} velocity {body.velocity} spin {body.angularVelocity:0} grounded {ball.isGrounded()} gravity {ball.gravity}"
		+ $" | turn {rig.gravityRotate.angle:0.0} lean {sprite.parent.localEulerAngles.z:0.0} facing {Mathf.Sign(sprite.localScale.x)}"
		+ $" | timer {timer.scoreText.text} best {timer.highScoreText.text} results {rig.completeText.activeSelf} new record {timer.newHighScoreObject.activeInHierarchy}"
		+ $" | title '{title?.numberText.text}' '{title?.nameText.text}' alpha {title?.numberText.color.a:0.00}"
		+ $" | camera {Camera.main.orthographicSize:0.00} music {Camera.main.GetComponent<MusicControl>().musicSource.isPlaying}";
}
