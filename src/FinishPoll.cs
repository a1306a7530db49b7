/*
 * Runs a scored poll over the answers array. Each Tick records a reply for currentQuestion and
 * moves to the next entry. After the last entry, FinishedTest checks the score: exactly six shows
 * the approval screen and titles. Any other score fires the pistol sound, fades the view and
 * sound, and reloads scene 0 after two seconds. Until death, Update keeps this object turned
 * toward the current answer object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishPoll : MonoBehaviour
{
    public GameObject[] answers;

    int currentQuestion;
    int correctAnswers;

    public GameObject approved;
    public GameObject rejected;

    public GameObject titles;

    public Camera cam;

    public Transform pistol;

    public GameObject canvas;

    Rigidbody rb;

    bool dead;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Skips turning when the current answer slot is empty.
        if (answers[currentQuestion] != null && !dead)
        {
            transform.LookAt(answers[currentQuestion].transform.position);
        }

        if (dead)
        {
            // Hands the body to physics so it falls. At the same time the far clip plane closes in
            // by 35 units per second and the global volume drops by 1 per second.
            rb.isKinematic = false;
            cam.farClipPlane -= Time.deltaTime * 35;
            AudioListener.volume -= Time.deltaTime * 1;
        }
    }

    public void Tick(int id)
    {
        switch (id)
        {
            // Reply id 0 adds or subtracts one depending on the question and reveals that
            // question's answer object. Id 1 only advances. Answering 0 to questions 0, 2, 4, 5, 7
            // and 8, and 1 to the rest, scores 6. Answering 0 to all nine scores 3.
            case 0:

                switch (currentQuestion)
                {
                    case 0:
                        correctAnswers += 1;
                        break;

                    case 1:
                        correctAnswers -= 1;
                        break;

                    case 2:
                        correctAnswers += 1;
                        break;

                    case 3:
                        correctAnswers -= 1;
                        break;

                    case 4:
                        correctAnswers += 1;
                        break;

                    case 5:
                        correctAnswers += 1;
                        break;

                    case 6:
                        correctAnswers -= 1;
                        break;

                    case 7:
                        correctAnswers += 1;
                        break;

                    case 8:
                        correctAnswers += 1;
                        break;

                }

                answers[currentQuestion].SetActive(true);
                break;

            case 1:

                break;
        }

        Debug.Log("Correct: " + correctAnswers);

        // The index stops at the last entry. From then on, each further Tick scores that question
        // again and reruns FinishedTest.
        if(currentQuestion < answers.Length - 1)
        {
            currentQuestion += 1;          
        }
        else
        {
            FinishedTest();
        }
    }

    void FinishedTest()
    {
        // Six is the highest total reachable, and questions past index 8 never change the score.
        if(correctAnswers == 6)
        {
            approved.SetActive(true);
            ShowTitles();
        }
        else
        {
            StartCoroutine(ChangeLevel());
            rejected.SetActive(true);
        }
    }

    IEnumerator ChangeLevel()
    {
        pistol.GetComponent<AudioSource>().Play();
        dead = true;
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(0);
    }

    void ShowTitles()
    {
        canvas.SetActive(false);
        titles.SetActive(true);
    }
}
