/*
 * Parses a byte stream that arrives in chunks into data blocks and writes each block to every
 * buffer registered under the block's key byte. A transmission starts with a 4-byte header: a
 * 16-bit big-endian id, which must be 0, and then a 16-bit length. Each block inside has its own
 * 4-byte header: one data-class byte, one key byte and a 16-bit big-endian length. Parse state
 * lives in fields, so a block split across calls is gathered in a 16384-byte scratch array and
 * finished on the next call. Calls must therefore come in stream order and from one caller at a
 * time.
 */
using System;
using System.Collections;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Summary description for AcqDataRouter.
	/// </summary>
	internal class LVAcqDataRouter
	{

		private LVAcqDataVirtualBuffer mDataBuffers;

		/// <summary>
		/// Bytes still expected in the current transmission; when this reaches 0, the next pass
		/// reads a new transmission header.
		/// </summary>
		private int mCurTransRemainingBytes;

		private int mCurDataSize;
		private int mCurDataRemainingBytes;	
		private const int DATA_TEMPSIZE = 16384;
		/// <summary>
		/// Count of valid bytes in mDataTemp; a non-zero value means a split block is in progress.
		/// </summary>
		private int mDataTempSize;

		private int mCurTransId=-1;
		private int mCurTransSize=-1;
		private int mCurDataId=-1;
		/// <summary>
		/// Key byte of the open block, used with FindBuffers; -1 when no block is open.
		/// </summary>
		private int mCurIIId=-1;

		private byte[] mDataTemp=new byte[DATA_TEMPSIZE];

		public LVAcqDataRouter(LVAcqDataVirtualBuffer dataBuffers)
		{
			mDataBuffers = dataBuffers;			
		}

		~LVAcqDataRouter()
		{
		}
	
		/// <summary>
		/// ByteCount, not DataBuffer.Length, bounds the parse. Example chunk 00 00 00 08 05 07 00
		/// 04 A B C D: this is transmission id 0 with length 8, then a block with key 7 and length
		/// 4. The four data bytes go to the key-7 buffers, and 8-4-4 leaves 0, so the transmission
		/// closes.
		/// </summary>
		public void ProcessData(byte[] DataBuffer, int ByteCount)
		{
			int pos=0;

			try
			{

				//*************
				//On log tout avec le message d'entête "Data received".
				//*************
				
				Dump2LogFile("");
				Dump2LogFile("Data received :" + Convert.ToString(ByteCount, 10));
				Dump2LogFile("");
				
				Dump2LogFile(DataBuffer, ByteCount);
				
				Dump2LogFile("Data end");
				Dump2LogFile("");

				//*************
				//Base d'interprétation d'un flux réseau.
				//*************

				while(ByteCount > pos)
				{
				
					if(mDataTempSize > 0 || mCurIIId != -1)
					{
						if(mCurDataRemainingBytes > ByteCount) //La séquence d'octets n'est pas complète, on ajoute pour la prochaine fois.
						{
							if(ByteCount < (mDataTemp.Length - mDataTempSize))
								Array.Copy(DataBuffer, 0, mDataTemp, mDataTempSize, ByteCount);
							else
							{
								DumpEnvironment("--Erreur : Tableau temporaire trop petit", pos);
								ResetState();
								return;
							}
							mCurDataRemainingBytes -= ByteCount;
							mCurTransRemainingBytes -= ByteCount;
							mDataTempSize += ByteCount;
							pos += ByteCount;
						}
						else//La séquence d'octets est complète, on envoit la séquence.
						{
							// Guards the copy against a negative count or an overflow of the
							// scratch array; on failure all parse state is dropped.
							if(mCurDataRemainingBytes < 0 || mCurDataRemainingBytes > (mDataTemp.Length - mDataTempSize))
							{
								DumpEnvironment("--Erreur : Tableau temporaire trop petit", pos);
								ResetState();
								return;
							}
                            Array.Copy(DataBuffer, 0, mDataTemp, mDataTempSize, mCurDataRemainingBytes);
							mCurTransRemainingBytes -= mCurDataRemainingBytes;
							mDataTempSize += mCurDataRemainingBytes;
							pos += mCurDataRemainingBytes;

							//Envoyer le bloc de données.
							System.Collections.ArrayList  foundBuffers = this.mDataBuffers.FindBuffers(mCurIIId);
							// A key with no buffers is reported, except key 99, which is dropped
							// quietly.
							if (foundBuffers != null) 
							{
								for(int i=0; i<foundBuffers.Count; i++)
								{
									((LVAcqDataBuffer)foundBuffers[i]).Write(mDataTemp, 0, mDataTempSize);
								}
							}
							else if (mCurIIId != 99)
							{
								DumpEnvironment("--Erreur : Trop petit ??? (Changer ce message)", pos);
							}
							// Clearing the block fields sends the next loop pass back to header
							// parsing.
							mDataTempSize=0;
							mCurDataId = -1;
							mCurIIId=-1;
							mCurDataSize = 0;
							mCurDataRemainingBytes = mCurDataSize;

						}

						//Maj position de lecture dans la transmission.

						if(mCurTransRemainingBytes == 0)
						{
							mCurTransId = -1;
							mCurTransSize = 0;
						}
					}
					else
					{
						//Si l'identifiant de transmission n'est pas presal, on le lit de l'entête (buf 4, 5).
						if(mCurTransId == -1 && ByteCount - pos >= 4) 
						{
							// Two bytes combine big-endian: 0x01 then 0x02 gives 258.
							mCurTransId = (DataBuffer[pos++] << 8) | DataBuffer[pos++];
							mCurTransSize = (DataBuffer[pos++] << 8) | DataBuffer[pos++];
							mCurTransRemainingBytes = mCurTransSize;
							DumpEnvironment("Début d'un paquet : ", pos - 4);
						}

						// A non-zero id, or a header that could not be read, discards the rest of
						// this chunk.
						if(mCurTransId != 0) //Transmission Erronée.
						{
							mCurTransId = -1;
							mCurTransSize = 0;
							DumpEnvironment("--Erreur : Id de transmission invalide", pos);
							return;
						}

						// One to three leftover bytes cannot hold a block header, so they are
						// discarded together with all state.
						if(ByteCount - pos >= 1 && ByteCount - pos < 4)
						{
							DumpEnvironment("--Erreur : Entête incomplète", pos);
							ResetState();
							return;
						}

						if(ByteCount - pos >= 4)
						{
							// On lit l'id du DataClass.
							mCurDataId = DataBuffer[pos++];
							// On lit l'id du IIClass.
							mCurIIId = DataBuffer[pos++];
							// On lit la taille du bloc de données
							mCurDataSize = (DataBuffer[pos++] << 8) | DataBuffer[pos++];
							mCurDataRemainingBytes = mCurDataSize;

							// The block header itself counts toward the transmission length.
							mCurTransRemainingBytes -=4;

							DumpEnvironment("Début d'un IE : ", pos - 4);

							// When the whole block is present, it is written straight from the
							// input array without staging.
							if(ByteCount - pos >= mCurDataSize) //Le bloc est entier
							{
								System.Collections.ArrayList  foundBuffers = this.mDataBuffers.FindBuffers(mCurIIId);
								if (foundBuffers != null) 
								{
									for(int i=0; i<foundBuffers.Count; i++)
									{
										((LVAcqDataBuffer)foundBuffers[i]).Write(DataBuffer, pos, mCurDataSize);
									}
								}
								else if (mCurIIId != 99)
								{
									DumpEnvironment("--Erreur : Buffer introuvable... : "+mCurIIId.ToString(), pos);
								}
								pos += mCurDataSize;
								mCurTransRemainingBytes -= mCurDataSize;
								mCurDataId=-1;
								mCurIIId=-1;
								mCurDataSize = 0;
								mCurDataRemainingBytes = mCurDataSize;

							}
							else //Le bloc est plus court que ce que le protocole dit qu'il doit être...
							{
								// For a partial block, the remaining input is staged in mDataTemp,
								// and mCurDataRemainingBytes tracks what the next call must
								// supply.
								if(mCurDataSize <= DATA_TEMPSIZE - mDataTempSize)
									Array.Copy(DataBuffer, pos, mDataTemp, mDataTempSize, ByteCount - pos);
								else
								{
									DumpEnvironment("--Erreur : Tableau trop long.", pos);
									ResetState();
									return;
								}
								mDataTempSize = ByteCount - pos;
								mCurDataRemainingBytes -= ByteCount - pos ;
								mCurTransRemainingBytes -= ByteCount - pos;
								pos += ByteCount - pos;

							}
							
							
						}
						//Maj position de lecture dans la transmission.
						if(mCurTransRemainingBytes == 0)
						{
							mCurTransId = -1;
							mCurTransSize = 0;
						}
					}				
				}
				Dump2LogFile("\nEnd data reception!\n");
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Returns every parse field to its idle value, so the next chunk is read as a new
		/// transmission.
		/// </summary>
		private void ResetState()
		{
			mDataTempSize = 0;
			mCurTransId = -1;
			mCurTransSize = 0;
			mCurTransRemainingBytes = 0;
			mCurDataId = -1;
			mCurIIId = -1;
			mCurDataSize = 0;
			mCurDataRemainingBytes = 0;
		}

		private void Dump2LogFile(string txt)
		{
		}

		private void Dump2LogFile(byte[] txt, int length)
		{
		}

		private void DumpEnvironment(string message, int pos)
		{
		}
	}
}
