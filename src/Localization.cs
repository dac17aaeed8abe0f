/*
 * Supplies UI strings in the device language. A fixed table maps each TEXT_ID to a LocalazedText
 * holding one string per language, and GetText picks the column from Application.systemLanguage.
 * The overload with args fills the {0} placeholders through string.Format. Any system language
 * outside the seven named in the switch falls back to English, and an id missing from the table
 * comes back as its enum name.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Localization
{
	/// <summary>
	/// Each entry passes its eight strings in the order Russian, Ukrainian, English, German,
	/// French, Italian, Spanish, Portuguese. GetText reads them back through values[(int)language],
	/// so the right string comes out only if LOCALIZATION numbers the languages in this same order.
	/// The table is filled once, when the class is first used. Nothing in this class adds to it or
	/// changes it afterwards.
	/// </summary>
	private static Dictionary<TEXT_ID, LocalazedText> _texts = new Dictionary<TEXT_ID, LocalazedText>()
	{
		{
			TEXT_ID.HINT, new LocalazedText(
				"Нажмите на элемент, чтобы узнать о нём больше.",
				"Торкніться елемента, щоб дізнатися про нього більше.",
				"Tap an item to learn more about it.",
				"Tippe auf ein Element, um mehr darüber zu erfahren.",
				"Touchez un élément pour en savoir plus.",
				"Tocca un elemento per saperne di più.",
				"Toca un elemento para saber más sobre él.",
				"Toque em um item para saber mais sobre ele.")
		},
		{
			TEXT_ID.HINT_SUPER_BOMB, new LocalazedText(
				"Супербомба мгновенно проходит уровень.",
				"Супербомба миттєво проходить рівень.",
				"The super bomb clears the level instantly.",
				"Die Superbombe schließt das Level sofort ab.",
				"La super bombe termine le niveau instantanément.",
				"La super bomba completa il livello all'istante.",
				"La superbomba supera el nivel al instante.",
				"A superbomba conclui o nível instantaneamente.")
		},
		{
			TEXT_ID.HINT_GREEN_BOMB, new LocalazedText(
				"Зелёная бомба разрезает деревянные балки.",
				"Зелена бомба розрізає дерев'яні балки.",
				"The green bomb cuts through wooden beams.",
				"Die grüne Bombe durchtrennt Holzbalken.",
				"La bombe verte coupe les poutres en bois.",
				"La bomba verde taglia le travi di legno.",
				"La bomba verde corta las vigas de madera.",
				"A bomba verde corta as vigas de madeira.")
		},
		{
			TEXT_ID.HINT_RED_BOMB, new LocalazedText(
				"Красная бомба мощнее: разрезает дерево и гнёт сталь.",
				"Червона бомба потужніша: розрізає дерево і гне сталь.",
				"The red bomb is stronger: it cuts wood and bends steel.",
				"Die rote Bombe ist stärker: Sie durchtrennt Holz und verbiegt Stahl.",
				"La bombe rouge, plus puissante, coupe le bois et tord l'acier.",
				"La bomba rossa è più potente: taglia il legno e piega l'acciaio.",
				"La bomba roja es más potente: corta la madera y dobla el acero.",
				"A bomba vermelha é mais potente: corta a madeira e entorta o aço.")
		},
		{
			TEXT_ID.HINT_YELLOW_BOMB, new LocalazedText(
				"Жёлтая бомба притягивает обломки к себе и режет даже сталь.",
				"Жовта бомба притягує уламки до себе і розрізає навіть сталь.",
				"The yellow bomb pulls the pieces in and cuts steel too.",
				"Die gelbe Bombe zieht die Trümmer an und durchtrennt sogar Stahl.",
				"La bombe jaune attire les débris et coupe même l'acier.",
				"La bomba gialla attira i detriti e taglia anche l'acciaio.",
				"La bomba amarilla atrae los escombros y corta incluso el acero.",
				"A bomba amarela atrai os destroços e corta até o aço.")
		},
		{
			TEXT_ID.HINT_EXPLODE, new LocalazedText(
				"Кнопка взрыва подрывает все установленные бомбы по очереди.",
				"Кнопка вибуху підриває всі встановлені бомби по черзі.",
				"The explode button sets off all placed bombs in order.",
				"Die Explosionstaste zündet alle platzierten Bomben der Reihe nach.",
				"Le bouton de mise à feu fait sauter toutes les bombes posées, l'une après l'autre.",
				"Il pulsante di detonazione fa esplodere tutte le bombe piazzate, una dopo l'altra.",
				"El botón de detonación hace estallar todas las bombas colocadas, una tras otra.",
				"O botão de explosão detona todas as bombas colocadas, uma após a outra.")
		},
		{
			TEXT_ID.HINT_GREEN_ZONES, new LocalazedText(
				"Обрушьте здание в зелёные зоны.",
				"Обваліть будівлю в зелені зони.",
				"Drop the building into the green zones.",
				"Lass das Gebäude in die grünen Zonen stürzen.",
				"Faites tomber le bâtiment dans les zones vertes.",
				"Fai crollare l'edificio nelle zone verdi.",
				"Haz caer el edificio en las zonas verdes.",
				"Derrube o edifício nas zonas verdes.")
		},
		{
			TEXT_ID.HINT_RED_ZONES, new LocalazedText(
				"В красные зоны ничего не должно упасть.",
				"У червоні зони нічого не повинно впасти.",
				"Nothing may fall into the red zones.",
				"In die roten Zonen darf nichts fallen.",
				"Rien ne doit tomber dans les zones rouges.",
				"Nulla deve cadere nelle zone rosse.",
				"Nada debe caer en las zonas rojas.",
				"Nada pode cair nas zonas vermelhas.")
		},
		{
			TEXT_ID.TASK_HEIGHT, new LocalazedText(
				"Обрушьте здание ниже линии.",
				"Обваліть будівлю нижче лінії.",
				"Bring the building down below the line.",
				"Bring das Gebäude unter die Linie.",
				"Faites descendre le bâtiment sous la ligne.",
				"Abbatti l'edificio sotto la linea.",
				"Derriba el edificio por debajo de la línea.",
				"Derrube o edifício abaixo da linha.")
		},
		{
			TEXT_ID.END_LEVEL_SCORE, new LocalazedText(
				"Счёт: {0}",
				"Рахунок: {0}",
				"Score: {0}",
				"Punkte: {0}",
				"Score : {0}",
				"Punteggio: {0}",
				"Puntuación: {0}",
				"Pontuação: {0}")
		},
		{
			TEXT_ID.END_LEVEL_RECORD, new LocalazedText(
				"Рекорд: {0}",
				"Рекорд: {0}",
				"Record: {0}",
				"Rekord: {0}",
				"Record : {0}",
				"Record: {0}",
				"Récord: {0}",
				"Recorde: {0}")
		},
		{
			TEXT_ID.PURCHASE_PROCESSING, new LocalazedText(
				"Выполняется покупка. Пожалуйста, подождите...",
				"Виконується покупка. Будь ласка, зачекайте...",
				"Purchase in progress. Please wait...",
				"Kauf wird bearbeitet. Bitte warten...",
				"Achat en cours. Veuillez patienter...",
				"Acquisto in corso. Attendere prego...",
				"Compra en curso. Espera, por favor...",
				"Compra em andamento. Aguarde...")
		},
		{
			TEXT_ID.PURCHASE_OK, new LocalazedText(
				"Покупка завершена!",
				"Покупку завершено!",
				"Purchase complete!",
				"Kauf abgeschlossen!",
				"Achat réussi !",
				"Acquisto completato!",
				"¡Compra completada!",
				"Compra concluída!")
		},
		{
			TEXT_ID.PURCHASE_FAIL, new LocalazedText(
				"Не удалось совершить покупку.",
				"Не вдалося здійснити покупку.",
				"Purchase failed.",
				"Kauf fehlgeschlagen.",
				"L'achat a échoué.",
				"Acquisto non riuscito.",
				"No se pudo completar la compra.",
				"Não foi possível concluir a compra.")
		},
		{
			TEXT_ID.EXIT, new LocalazedText(
				"Вы действительно хотите выйти?",
				"Ви справді хочете вийти?",
				"Do you really want to quit?",
				"Willst du das Spiel wirklich beenden?",
				"Voulez-vous vraiment quitter ?",
				"Vuoi davvero uscire?",
				"¿Seguro que quieres salir?",
				"Deseja realmente sair?")
		},
		{
			TEXT_ID.WIN, new LocalazedText(
				"Уровень пройден!",
				"Рівень пройдено!",
				"Level complete!",
				"Level geschafft!",
				"Niveau terminé !",
				"Livello completato!",
				"¡Nivel superado!",
				"Nível concluído!")
		},
		{
			TEXT_ID.LOSE, new LocalazedText(
				"Уровень не пройден",
				"Рівень не пройдено",
				"Level failed",
				"Level nicht geschafft",
				"Échec du niveau",
				"Livello fallito",
				"Nivel no superado",
				"Nível não concluído")
		},
		{
			TEXT_ID.CANT_WAIT_BIG, new LocalazedText(
				"Не терпится?",
				"Не терпиться?",
				"Can't wait?",
				"Kannst du es kaum erwarten?",
				"Vous ne pouvez plus attendre ?",
				"Non vedi l'ora?",
				"¿No puedes esperar?",
				"Não consegue esperar?")
		},
		{
			TEXT_ID.CANT_WAIT_SMALL, new LocalazedText(
				"Откройте все локации прямо сейчас!",
				"Відкрийте всі локації вже зараз!",
				"Unlock all locations now!",
				"Schalte jetzt alle Orte frei!",
				"Débloquez tous les lieux maintenant !",
				"Sblocca subito tutte le località!",
				"¡Desbloquea todas las ubicaciones ahora!",
				"Desbloqueie todos os locais agora!")
		}
	};

	public static string GetText(TEXT_ID id)
	{
		LocalazedText text;
		// TryGetValue avoids the KeyNotFoundException that the indexer would throw. An id with no
		// row here shows up on screen as its enum name, so a missing translation stays visible
		// instead of stopping the caller.
		if (!_texts.TryGetValue(id, out text))
		{
			return id.ToString();
		}

		LOCALIZATION language;
		// The language is read again on every call. Nothing caches it.
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Russian:
			language = LOCALIZATION.RUSSIAN;
			break;
		case SystemLanguage.Ukrainian:
			language = LOCALIZATION.UKRAINIAN;
			break;
		case SystemLanguage.German:
			language = LOCALIZATION.GERMAN;
			break;
		case SystemLanguage.French:
			language = LOCALIZATION.FRENCH;
			break;
		case SystemLanguage.Italian:
			language = LOCALIZATION.ITALIAN;
			break;
		case SystemLanguage.Spanish:
			language = LOCALIZATION.SPANISH;
			break;
		case SystemLanguage.Portuguese:
			language = LOCALIZATION.PORTUGUESE;
			break;
		// Every other value, including English itself and Unknown, uses the English column. For
		// example, a Japanese device gets "Level complete!" for WIN.
		default:
			language = LOCALIZATION.ENGLISH;
			break;
		}
		// Every LOCALIZATION index chosen above must exist in values, or the lookup throws
		// IndexOutOfRangeException. For example, SystemLanguage.German picks the string stored at
		// GERMAN's index.
		return text.values[(int) language];
	}

	public static string GetText(TEXT_ID id, string[] args)
	{
		// The format string comes from the lookup above, so the placeholders follow the chosen
		// language. For example, END_LEVEL_SCORE with args {"120"} gives "Score: 120" in English.
		// The string[] binds as the params object[] array, so its elements fill {0}, {1} and so on
		// in order. Fewer elements than placeholders throw FormatException, and a null array
		// throws ArgumentNullException. An id missing from the table returns its enum name, which
		// has no placeholders, unchanged.
		return string.Format(GetText(id), args);
	}
}
