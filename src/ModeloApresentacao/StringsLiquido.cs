namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>
/// The liquid controller's texts, one property a key so XAML can reach them through x:Static and the
/// converters can compare against them.
/// </summary>
public static class StringsLiquido
{
    public static string AlarmDefinitionsAltaPrioridade { get; } = "Alta prioridade";
    public static string AlarmDefinitionsBaixaPrioridade { get; } = "Baixa prioridade";
    public static string AlarmDefinitionsInformativoPrioridade { get; } = "Informativo";
    public static string AlarmDefinitionsMediaPrioridade { get; } = "Média prioridade";
    public static string AltaPrioridade { get; } = "Alta prioridade";
    public static string AsConfiguracoesDaAplicacaoForamSalvas { get; } = "As configurações da aplicação foram salvas.";
    public static string Atencao { get; } = "Atenção";
    public static string Atual { get; } = "Atual";
    public static string Cancelar { get; } = "Cancelar";
    public static string ColetaAndamento { get; } = "Coleta em andamento";
    public static string ColetaFinalizada { get; } = "Coleta finalizada";
    public static string ColetaNaoIniciada { get; } = "Coleta não iniciada";
    public static string ConfigControlFluxoIncrementalBtnCalibrar { get; } = "Calibrar";
    public static string ConfigControlFluxoIncrementalBtnCalibrarReal { get; } = "Calibrar real";
    public static string ConfigControlFluxoIncrementalBtnObterReal { get; } = "Obter real";
    public static string ConfigControlFluxoIncrementalBtnRestaurar { get; } = "Restaurar";
    public static string ConfigControlFluxoIncrementalBtnVoltar { get; } = "Voltar";
    public static string ConfigControlFluxoIncrementalConstSensor2 { get; } = "Constante do sensor";
    public static string ConfigControlFluxoIncrementalDeadZoneErrorTh { get; } = "Limite de erro";
    public static string ConfigControlFluxoIncrementalIncrementoMaximo { get; } = "Incremento máximo";
    public static string ConfigControlFluxoIncrementalMaximo { get; } = "Máximo";
    public static string ConfigControlFluxoIncrementalMinimo { get; } = "Mínimo";
    public static string ConfigControlFluxoIncrementalMinimoInicial { get; } = "Mínimo inicial";
    public static string ConfigControlFluxoIncrementalPopupFechar { get; } = "Fechar";
    public static string ConfigControlFluxoIncrementalPopupNao { get; } = "Não";
    public static string ConfigControlFluxoIncrementalPotencia { get; } = "Potência (%)";
    public static string ConfigControlFluxoIncrementalZonaMorta { get; } = "Zona morta";
    public static string ConfigControlFluxoPosicionalTitulo { get; } = "Controlador de fluxo posicional";
    public static string Definir { get; } = "Definir";
    public static string DoDia { get; } = "Do dia";
    public static string DoseL { get; } = "Dose (L)";
    public static string DoseReal { get; } = "Dose real";
    public static string DoseRealLHa { get; } = "Dose real (L/ha)";
    public static string DoseTeoricaLHa { get; } = "Dose teórica (L/ha)";
    public static string Doses { get; } = "Doses";
    public static string ErroDaDose { get; } = "Erro da dose";
    public static string Estabilizando { get; } = "Estabilizando";
    public static string Fechar { get; } = "Fechar";
    public static string Iniciar { get; } = "Iniciar";
    public static string IniciarAColetaPt1 { get; } = "Iniciar a coleta?";
    public static string IniciarAColetaPt2 { get; } = "A coleta dura 60 segundos.";
    public static string InsiraOValor { get; } = "Insira o valor";
    public static string LPMAtual { get; } = "L/min atual";
    public static string LPMMedio { get; } = "L/min médio";
    public static string LPMTeorico { get; } = "L/min teórico";
    public static string LarguraDaAplicacaoM { get; } = "Largura da aplicação (m)";
    public static string LegendaDesvioPadrao { get; } = "Desvio padrão";
    public static string Limpar { get; } = "Limpar";
    public static string Manual { get; } = "Manual";
    public static string MediaColetas { get; } = "Média das coletas (mL)";
    public static string MensagemLimpar { get; } = "Deseja limpar todas as coletas?";
    public static string NaoSalvouCalibracaoPt1 { get; } = "Você não";
    public static string NaoSalvouCalibracaoPt2 { get; } = "salvou";
    public static string NaoSalvouCalibracaoPt3 { get; } = "a calibração.";
    public static string NaoSalvouCalibracaoPt4 { get; } = "Deseja";
    public static string NaoSalvouCalibracaoPt5 { get; } = "salvar antes de sair?";
    public static string OTesteDeCalibracaoEstaCarregando { get; } = "O teste de calibração está carregando.";
    public static string Parar { get; } = "Parar";
    public static string PopUpValorNegativoOuNulo { get; } = "O valor coletado não pode ser nulo ou negativo.";
    public static string PopUpValorNegativoOuNuloPt2 { get; } = "Insira um valor maior que zero.";
    public static string ProdutoNoTanqueL { get; } = "Produto no tanque (L)";
    public static string PulsoCalc { get; } = "Pulso calc.";
    public static string PulsosAtuais { get; } = "Pulsos atuais";
    public static string PulsosPorLitro { get; } = "Pulsos por litro";
    public static string QuantidadeBicos { get; } = "Quantidade de bicos";
    public static string QuantidadeColetas { get; } = "Quantidade de coletas";
    public static string Salvar { get; } = "Salvar";
    public static string Simular { get; } = "Simular";
    public static string Sucesso { get; } = "Sucesso";
    public static string Tanque { get; } = "Tanque";
    public static string TanqueL { get; } = "Tanque (L)";
    public static string TempoColeta { get; } = "Tempo de coleta";
    public static string TesteDeCalibracao { get; } = "Teste de calibração";
    public static string TituloDose { get; } = "Dose por taxa fixa";
    public static string Valor { get; } = "Valor";
    public static string ValorColetadoDoBicoMl { get; } = "Valor coletado do bico (mL)";
    public static string ValorDiferenteCalibracaoPt1 { get; } = "O pulso calculado é";
    public static string ValorDiferenteCalibracaoPt2 { get; } = "diferente";
    public static string ValorDiferenteCalibracaoPt3 { get; } = "do pulso por litro do controlador.";
    public static string ValorDiferenteCalibracaoPt4 { get; } = "Deseja salvar o novo valor?";
    public static string VazaoLMin { get; } = "Vazão (L/min)";
    public static string VazaoLitrosMinuto { get; } = "Vazão (litros/minuto)";
    public static string VazaoMaxLmin { get; } = "Vazão máx. (L/min)";
    public static string VazaoMinLMin { get; } = "Vazão mín. (L/min)";
    public static string VelocidadeKmH { get; } = "Velocidade (km/h)";
    public static string VelocidadeNormal { get; } = "Velocidade";
    public static string Voltar { get; } = "Voltar";

    // Texts of the screens that only the registration named.
    public static string TituloFluxoDoOperador { get; } = "Fluxo do operador";
    public static string TituloFluxoDoOperadorAvancado { get; } = "Fluxo do operador avançado";
    public static string VazaoMinEletronicaLMin { get; } = "Vazão mín. eletrônica (L/min)";
    public static string VazaoMaxEletronicaLMin { get; } = "Vazão máx. eletrônica (L/min)";
    public static string TituloConfiguracaoDoTanque { get; } = "Configuração do tanque";
    public static string CapacidadeDoTanqueL { get; } = "Capacidade do tanque (L)";
    public static string NivelMinimoDoTanqueL { get; } = "Nível mínimo do tanque (L)";
    public static string TituloAbastecerTanque { get; } = "Abastecer tanque";
    public static string LitrosAbastecidosL { get; } = "Litros abastecidos (L)";

    // Texts of the flow-controller pages' popups and of the incremental page.
    public static string CalibracaoRealizada { get; } = "Configuração enviada ao controlador.";
    public static string ValoresObtidosDoControlador { get; } = "Valores obtidos do controlador.";
    public static string RestaurarValoresPadrao { get; } = "Restaurar os valores padrão?";
    public static string SairSemSalvarPergunta { get; } = "Há alterações não calibradas. Sair sem salvar?";
    public static string SairSemSalvar { get; } = "Sair sem salvar";
    public static string ConfigControlFluxoIncrementalTitulo { get; } = "Controlador de fluxo incremental";
    public static string ConfigControlFluxoIncrementalPidFiltro { get; } = "Filtro do PID";
    public static string ConfigControlFluxoIncrementalVcomFiltro { get; } = "Filtro do comando";
    public static string ConfigControlFluxoIncrementalAutomatico { get; } = "Fluxo incremental automático";
}
