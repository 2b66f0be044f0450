// The host's other scenes: Login, QRScanning and Splash, and the registration of every scene with the SceneManager.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builders are assigned by key, so calling Register again replaces each entry rather than
        /// adding duplicates.
        /// </summary>
        public static void Register()
        {
            SceneManager.Builders["Splash"] = Splash;
            SceneManager.Builders["Login"] = Login;
            SceneManager.Builders["MainScene"] = MainScene;
            SceneManager.Builders["QRScanning"] = QRScanning;
        }

        static void Login()
        {
            Transform canvas = Canvas("Canvas").transform;
            PostMessage post = Add<PostMessage>(Make("PostMessage", null));
            // The login panel is wrapped in Off and passed to post as LoginScreen, and login gets
            // post back, so each component holds the other.
            LoginController login = Add<LoginController>(Off(UI("Login", canvas)));
            post.LoginScreen = login.gameObject;
            post.displayText = Label("Status", canvas, "");
            login.post_message = post;
            login.name = Add<InputField>(UI("Name", login.transform));
            login.pass = Add<InputField>(UI("Password", login.transform));
            Btn("LoginButton", login.transform, login.LoginClicked, "Log in");
            Btn("SignUp", login.transform, login.OpenSignUp, "Sign up");
            Btn("ForgotPassword", login.transform, login.OpenForgetPassword, "Forgot password?");
            // The error label gets its message text up front but, like the panel, is wrapped in
            // Off.
            login.error = Off(Label("Error", login.transform, "Wrong user name or password").gameObject);
            login.loading = Spinner("Loading", login.transform);
        }

        static void QRScanning()
        {
            GameObject camera = Make("ARCamera", null, typeof(Camera), typeof(VuforiaBehaviour));
            // The MainCamera tag lets Unity's Camera.main find this AR camera.
            camera.tag = "MainCamera";
            Transform canvas = Canvas("Canvas").transform;
            Reading reading = Add<Reading>(Make("Reading", null));
            // The RawImage under the canvas is handed to reading as its plane, and the Result
            // label as its resultText.
            reading.plane = Add<RawImage>(UI("CameraView", canvas));
            reading.resultText = Label("Result", canvas, "");
            Btn("Quit", canvas, reading.QuitScanning, "Back");
        }

        static void Splash()
        {
            Add<GoogleAnalyticsV4>(Make("GAv4", null));
            Add<SwitchScene>(Make("Splash", null));
            // The logo sprite is built by Art at 512 by 512 and placed on an Image under a new
            // canvas.
            Add<Image>(UI("Logo", Canvas("Canvas").transform)).sprite = Art("logo", 512, 512);
        }
    }
}
