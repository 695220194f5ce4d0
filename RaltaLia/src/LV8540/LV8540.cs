using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace LV8540
{
	internal class LV8540
	{

        //Modes
        private const int nStation = 0x00;

        //Timeout
        private const int nWaitingTime = 0x01;

        #region Definition of variables
		//variables du port COM
		private SerialPort RS232 = null;
        private string strSpFct;
        private bool bInit = false;

        #endregion
        #region Constructors
        public LV8540()
		{
        }
        #endregion

        #region Setting and getting

        /// <summary>
        /// Permet de connaître le moyen utilisé pour l'actionnement du produit
        /// </summary>
        /// <returns>True : commande locale 
        /// False : commande à distance</returns>
        public bool Get_IsControlAvailable()
        {
            // The reply value 2 is the only value that counts as true. Any other value returns
            // false, including the -9999 error code.
            return ReadValue(CompleteMsg("7B", "")) == 2;
        }
        /// <summary>
        /// Lecture de la puissance fournit au produit
        /// </summary>
        /// <returns>Puissance en W</returns>
        public double Get_InputPower()
        {
            // strSpFct caches the monitor selection last written with F3. The switch command is
            // skipped when the selection already matches, which saves a round trip. The cache is
            // set before the write, so a failed write still counts as selected.
            if (strSpFct != "0D")
            {
                strSpFct = "0D";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            // The special monitor register 72 is read here in units of 10 W. A raw value of 35
            // gives 350 W. An error return of -9999 becomes -99990.
            return ReadValue(CompleteMsg("72", "")) * 10d;
        }
        /// <summary>
        /// Lecture du statut de l'onduleur
        /// </summary>
        /// <returns>-1 = Station en reset, 0 = Station arrêté et momentum 
        /// 1 = Station en mode couple, 2 = Station en mode vitesse 
        /// 3 = DC brake application, 4 = Temporisateur OL 
        /// 5 = Station suspendu</returns>
        public int Get_InverterStatus()
        {
            return ReadValue(CompleteMsg("7A", ""));
        }
        /// <summary>
        /// Lecture du facteur de charge du moteur
        /// </summary>
        /// <returns>Facteur en ratio 0-1</returns>
        public double Get_MotorLoadFactor()
        {
            if (strSpFct != "18")
            {
                strSpFct = "18";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return ReadValue(CompleteMsg("72", "")) / 10d;
        }
        /// <summary>
        /// Lecture du facteur de charge du relai thermique de surcharge
        /// </summary>
        /// <returns>Facteur en ratio 0-1</returns>
        public double Get_OLThermalRelayLoadFactor()
        {
            if (strSpFct != "0A")
            {
                strSpFct = "0A";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return ReadValue(CompleteMsg("72", "")) / 10d;
        }
        /// <summary>
        /// Lecture du courant fourni par l'onduleur
        /// </summary>
        /// <returns>Ampèrage en format double</returns>
        public double Get_OutputCurrent()
        {
            return ReadValue(CompleteMsg("70", "")) / 100d;
        }
        /// <summary>
        /// Lecture du courant de pointe fourni par l'onduleur
        /// </summary>
        /// <returns>Ampèrage en format double</returns>
        public double Get_OutputPeakCurrent()
        {
            if (strSpFct != "0B")
            {
                strSpFct = "0B";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return ReadValue(CompleteMsg("72", "")) / 100d;
        }
        /// <summary>
        /// Lecture du voltage de pointe fourni par l'onduleur
        /// </summary>
        /// <returns>Voltage en format double</returns>
        public double Get_OutputPeakVoltage()
        {
            if (strSpFct != "0C")
            {
                strSpFct = "0C";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return ReadValue(CompleteMsg("72", "")) / 10d;
        }
        /// <summary>
        /// Lecture de la puissance de sortie de l'onduleur
        /// </summary>
        /// <returns>Puissance en W</returns>
        public double Get_OutputPower()
        {
            if (strSpFct != "0E")
            {
                strSpFct = "0E";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return ReadValue(CompleteMsg("72", "")) * 10d;
        }
        /// <summary>
        /// Lecture du voltage fourni par l'onduleur
        /// </summary>
        /// <returns>Voltage en format double</returns>
        public double Get_OutputVoltage()
        {
            return ReadValue(CompleteMsg("71", "")) / 10d;
        }
        /// <summary>
        /// Lecture de la vitesse actuel de l'onduleur
        /// </summary>
        /// <returns>Vitesse en RPM</returns>
        public int Get_Speed()
        {
            return ReadValue(CompleteMsg("6F", ""));
        }
        /// <summary>
        /// Lecture du couple actuel en pi/lb
        /// </summary>
        /// <returns>Couple actuel</returns>
        public double Get_TorqueImperialActual()
        {
            if (strSpFct != "07")
            {
                strSpFct = "07";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            // The raw value is scaled by 1/1000 and then by 8.984. A raw 500 gives 4.492.
            // Set_TorqueImperial uses the inverse of this factor.
            return (short)ReadValue(CompleteMsg("72", "")) / 1000d * 8.984;
        }
        /// <summary>
        /// Lecture du couple actuel en Newton/mètre
        /// </summary>
        /// <returns>Couple actuel</returns>
        public double Get_TorqueMetricActual()
        {
            if (strSpFct != "07")
            {
                strSpFct = "07";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            // This shares monitor selection "07" with the imperial reading and only uses a
            // different factor. A raw 500 gives 6.09 N·m.
            return (short)ReadValue(CompleteMsg("72", "")) / 1000d * 12.18;
        }
        /// <summary>
        /// Lecture des RPM actuel bidirectionnel
        /// </summary>
        /// <returns>RPM actuel
        /// Avec - = RPM en sens négatif
        /// Avec + = RPM en sens positif
        /// </returns>
        public double Get_RunningSpeed()
        {
            if (strSpFct != "06")
            {
                strSpFct = "06";
                WriteValue(CompleteMsg("F3", strSpFct));
            }
            return (short)ReadValue(CompleteMsg("72", ""));
        }

        public bool Initialize(int nPort)
        {
            if (!bInit)
            {
                try
                {
                    // The port runs at 38400 baud with 8 data bits, even parity and two stop bits.
                    // The device must use the same settings. When opening fails, bInit stays false
                    // so a later call can retry.
                    RS232 = new System.IO.Ports.SerialPort("COM" + Convert.ToString(nPort), 38400, Parity.Even, 8, StopBits.Two);
                    RS232.Open();
                }
                catch (System.IO.IOException) when (Type.GetType("Mono.Runtime") != null)
                {
                    if (!OpenWithoutModemLines())
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
                bInit = true;
            }
            return true;
        }

        /// <summary>
        /// Mono only: Mono's SerialPort.Open sets the line (speed, parity, raw mode) and then DTR and
        /// RTS through modem-line ioctls, and gives up on a port that has no modem lines, such as a
        /// pseudo-terminal (Linux 5.13 and later answer ENOTTY, which Mono 6.8 does not let pass).
        /// The line is set by then, so this opens the port again through Mono's own serial stream.
        /// </summary>
        private bool OpenWithoutModemLines()
        {
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
            Type streamType = typeof(SerialPort).Assembly.GetType("System.IO.Ports.SerialPortStream");
            int fd = (int)streamType.GetMethod("open_serial", flags).Invoke(null, new object[] { RS232.PortName });
            if (fd == -1)
                return false;
            object stream = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(streamType);
            streamType.GetField("fd", flags).SetValue(stream, fd);
            streamType.GetField("read_timeout", flags).SetValue(stream, RS232.ReadTimeout);
            streamType.GetField("write_timeout", flags).SetValue(stream, RS232.WriteTimeout);
            typeof(SerialPort).GetField("stream", flags).SetValue(RS232, stream);
            typeof(SerialPort).GetField("is_open", flags).SetValue(RS232, true);
            return true;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Ferme la communication avec la station d'alimentation
        /// </summary>
        public void Close()
        {
            if (bInit)
            {
                RS232.Close();
                bInit = false;
            }
        }



        /// <summary>
        /// Sélection de la vitesse désirée RPM
        /// </summary>
        /// <param name="Speed_RPM">Valeur à choisir</param>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Uniquement dans le mode de vitesse
        /// </remarks>
        public int Set_Speed(double Speed_RPM)
        {
            // The speed is truncated to an int and written as four hex digits with zero padding,
            // so 1800 rpm becomes "0708". A negative value gives eight hex digits and the padding
            // loop never ends.
            string strVal = ((int)Speed_RPM).ToString("X");
            while (strVal.Length != 4)
            {
                strVal = "0" + strVal;
            }
            return  WriteValue(CompleteMsg("ED", strVal));
        }

        /// <summary>
        /// Sélection du mode vitesse
        /// </summary>
        /// <returns>0 : Commande acceptée
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// </remarks>
        public int Set_SpeedMode()
        {
            // The order is: clear the run command (FA 00), then write 0FA0 to register 96, then
            // write 0 to register 83. The return value is the sum of the three results, so any
            // failure gives a negative total.
            int nVal = WriteValue(CompleteMsg("FA", "00"));
            int nRet = nVal;
            nVal = WriteValue(CompleteMsg("96", "0FA0"));
            nRet = nRet + nVal;
            nVal = WriteValue(CompleteMsg("83", "0000"));
            return nRet + nVal; 
        }
        /// <summary>
        /// Sélection du couple désiré pi/lb
        /// </summary>
        /// <param name="Torque_Imp">Valeur à choisir</param>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Le mode couple doit être actif (Set_TorqueMode)
        /// </remarks>
        public int Set_TorqueImperial(double Torque_Imp)
        {
            // The value is the inverse of the imperial torque reading: 4.492 becomes 500, which is
            // "01F4". The result is kept to its low four hex digits.
            int nVal = (int)(Torque_Imp * 1000 / 8.984);
            string strVal = (nVal & 0xFFFF).ToString("X");
            while (strVal.Length != 4)
            {
                strVal = "0" + strVal;
            }
            return WriteValue(CompleteMsg("96", strVal));
         }
        /// <summary>
        /// Sélection du couple désiré Newton/metre
        /// </summary>
        /// <param name="Torque_Nm">Valeur à choisir</param>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Le mode couple doit être actif (Set_TorqueMode)
        /// </remarks>
        public int Set_TorqueMetric(double Torque_Nm)
        {
            int nVal = (int)(Torque_Nm * 1000 / 12.18);
            string strVal = (nVal & 0xFFFF).ToString("X");
            while (strVal.Length != 4)
            {
                strVal = "0" + strVal;
            }
            return WriteValue(CompleteMsg("96", strVal));
        }
        /// <summary>
        /// Sélection du mode couple (test)
        /// </summary>
        /// <returns>0 : Commande acceptée
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// </remarks>
        public int Set_TorqueMode()
        {
            // The drive is stopped first and then switched to torque mode with 83 = 1. Register
            // 82, the speed and the torque are then set to zero, so the drive never starts with an
            // earlier setpoint.
            int nVal = Stop_TorqueMode();
            int nRet = nVal;
            nVal = WriteValue(CompleteMsg("83", "0001"));
            nRet = nRet + nVal;

            nVal = WriteValue(CompleteMsg("82", "0000"));
            nRet = nRet + nVal;

            nVal = Set_Speed(0);
            nRet = nRet + nVal;

            nVal = Set_TorqueMetric(0);
            return nRet + nVal;
        }
        /// <summary>
        /// Enclenche le bouton vert de départ en mode vitesse positif
        /// </summary>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Uniquement dans le mode de vitesse
        /// </remarks>
        public int Start_Speed_Forward()
        {
            return WriteValue(CompleteMsg("FA", "02"));
         }
        /// <summary>
        /// Enclenche le bouton vert de départ en mode vitesse négatif
        /// </summary>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Uniquement dans le mode de vitesse
        /// </remarks>
        public int Start_Speed_Reverse()
        {
            return WriteValue(CompleteMsg("FA", "04"));
        }
        /// <summary>
        /// Enclenche le bouton vert de départ en mode couple
        /// </summary>
        /// <returns>0 : Commande acceptée 
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// Uniquement dans le mode de couple
        /// </remarks>
        public int Start_Torque()
        {
            // This sends the same FA 02 command as Start_Speed_Forward. The active mode decides
            // what the start does.
            return WriteValue(CompleteMsg("FA", "02"));
        }
        /// <summary>
        /// Retire le mode vitesse
        /// </summary>
        /// <returns>0 : Commande acceptée
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// </remarks>
        public int Stop_SpeedMode()
        {
            return WriteValue(CompleteMsg("FA", "00"));
       }

        /// <summary>
        /// Retire le mode couple
        /// </summary>
        /// <returns>0 : Commande acceptée
        /// -9999 : Erreur de lecture/écriture</returns>
        /// <remarks>Le contrôle local doit être actif.
        /// </remarks>
        public int Stop_TorqueMode()
        {
            // Torque mode is stopped with FA 80 and speed mode with FA 00.
            return WriteValue(CompleteMsg("FA", "80"));
          }

        /// <summary>
        /// Complete la structure du message envoyé à l'instrument via le pont de communication série
        /// </summary>
        /// <param name="strFunction"> Message envoyé à l'instrument </param>
        /// <param name="strValue"> Valeur liée au message </param>
        /// <returns> Message constitué de la chaîne à envoyer </returns>
        private string CompleteMsg(string strFunction, string strValue)
        {
            int ChkSum = 0;
            // The frame is ENQ (char 5), then the station field, the function code, the wait digit
            // "1" and the value. string.Format("00", nStation) has no placeholder, so it always
            // yields the literal "00" whatever nStation holds.
            string Msg = ((char)5) + string.Format("00", nStation) + strFunction + Convert.ToString(1) + strValue;
            // The checksum starts at index 1, so the leading ENQ is left out of the sum.
            for (int i = 1; i < Msg.Length; i++)
            {
                ChkSum = ChkSum + (int)Msg[i];
            }
            string strChk = ChkSum.ToString("X");
            // Only the low two hex digits of the sum are kept, so a sum of 0x1A3 gives "A3". A sum
            // below 0x10 would give one digit, and Substring would throw.
            strChk = strChk.Substring(strChk.Length - 2, 2);
            strChk = Msg + strChk + "\r\n";
            return strChk;
        }
        /// <summary>
        /// Lit le message écouté sur le port de communication sur le pont série
        /// </summary>
        /// <returns>Message de l'instrument</returns>
        private string ReadCommPort()
        {
            string resRead = "";
            double i = 0;

            // This is a polling loop with no sleep. It gives up and returns an empty string after
            // about 50000 empty reads. Once any data has arrived, it waits for a '\r' with no
            // limit.
            resRead = resRead + RS232.ReadExisting();

            while (resRead.Length <= 0 && i <= 50000)
            {
                resRead = resRead + RS232.ReadExisting();
                i++;
            }
            if (i > 50000)
                return "";
            bool byteRead = false;
            while (!byteRead)
            {
                for (int j = 0; j < resRead.Length; j++)
                {
                    if (resRead[j] == '\r')
                    {
                        byteRead = true;
                    }
                }

                if (!byteRead)
                    resRead = resRead + RS232.ReadExisting();
            }
            return resRead;
        }
        /// <summary>
        /// Lit un message d'instrument via le pont de communication série
        /// </summary>
        /// <param name="strMessage">Message à écouter</param>
        /// <returns>Retourne un entier précis du message</returns>
        private int ReadValue(string strMessage)
        {
            string Rep;


            int ChkSum = 0;
            int nbTry = 0;

            while (true)
            {
                try
                {
                    RS232.Write(strMessage);
                }
                //cas d'erreur
                catch (Exception ex)
                {
                    return -9999;
                }
                Rep = ReadCommPort();
                //Pas de réponse
                if (Rep.Length == 0)
                    return -9999;
                //recommencer si erreur
                if (Rep[0] == ((char)21))
                {
                    if (nbTry < 20)
                    {
                        nbTry++;
                        continue;
                    }
                    else
                        return -9999;
                }


                ChkSum = 0;
                // The checksum is the sum from index 1 up to, but not including, the last four
                // characters, which are the two checksum digits and "\r\n". The two checksum
                // digits sit just before "\r\n".
                for (int i = 1; i < Rep.Length - 4; i++)
                {
                    ChkSum = ChkSum + (int)Rep[i];
                }
                string strChk1 = ChkSum.ToString("X");
                string strChk2 = strChk1.Substring(strChk1.Length - 2, 2);
                string strChk3 = Rep.Substring(Rep.Length - 3, 2);
                if (strChk2 == strChk3)
                {
                    // The value field runs from index 3 and leaves out the 7 characters of header
                    // and trailer. It is parsed as hex.
                    return int.Parse(Rep.Substring(3, Rep.Length - 7), System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    if (nbTry < 20)
                    {
                        nbTry++;
                        continue;
                    }
                    else
                        return -9999;
                }
            }
        }
        /// <summary>
        /// Écris un message d'instrument via le pont de communication série
        /// </summary>
        /// <param name="strMessage">Message à transmettre</param>
        /// <returns>Retourne un entier précisant le succès de la commande</returns>
        private int WriteValue (string strMessage)
        {
            try
            {
                RS232.Write(strMessage);
            }
            catch (Exception ex)
            {
                return -9999;
            }
            string Rep = ReadCommPort();
            if (Rep.Length == 0)
                return -9999;

            // After a NAK the message is sent one more time only. Any reply other than NAK on that
            // second try counts as success, and its content is not checked.
            if (Rep[0] == ((char)21))
            {
                try
                {
                    RS232.Write(strMessage);
                }
                catch (Exception ex)
                {
                    return -9999;
                }
                Rep = ReadCommPort();
                if (Rep.Length == 0 || Rep[0] == ((char)21))
                {
                    return -9999;
                }
            }

            return 0;
        }
        #endregion
    }
}
